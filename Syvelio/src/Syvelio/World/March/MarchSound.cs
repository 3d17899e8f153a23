/*
 * Turns march events into calls on AudioManager. Fire starts and ends are reference-counted so
 * overlapping volleys produce one start and one end, and Keep and None are swallowed. Nothing
 * plays while the home-scene flag is set, which it is from construction until EnterWorldScene.
 * Entering the world scene replays the current state by querying MarchManager directly.
 */
namespace Syvelio.World.March
{
    using Syvelio.Common;
    using System.Collections.Generic;

    public class MarchSound
    {
        static MarchSound instance = null;

        public enum TypeEnum
        {
            None = -2,      // 无类型
            Keep = -1,      // 保持原来状态，其他state都会切换播放音频，这个不会
            Battle = 0,     // 战争
            Explore = 1,    // 探险
            FightStart = 2, // 开始战斗
            FightEnd = 3,   // 结束战斗
            FireStart = 4,  // 开始发射
            FireEnd = 5,    // 结束发射
            Spy = 6,        // 侦查
        };

        /// <summary>
        /// Last type handed to the callback lookup; only written here.
        /// </summary>
        TypeEnum curTrueStateType;
        Dictionary<TypeEnum, EventCallBack> callBackDic;
        /// <summary>
        /// Number of FireStart events not yet matched by FireEnd.
        /// </summary>
        int curPlayFireStartCounter;
        bool isEnterHomeSence;

        public MarchSound()
        {
            callBackDic = new Dictionary<TypeEnum, EventCallBack>()
            {
                { TypeEnum.Battle, Battle },
                { TypeEnum.Explore, Explore },
                { TypeEnum.FightStart, FightStart },
                { TypeEnum.FightEnd, FightEnd },
                { TypeEnum.FireStart, FireStart },
                { TypeEnum.FireEnd, FireEnd },
                { TypeEnum.Spy, Spy },
            };

            curTrueStateType = TypeEnum.None;
            curPlayFireStartCounter = 0;
            isEnterHomeSence = true;
        }

        public static MarchSound Instance
        {
            get
            {
                if(instance == null)
                {
                    instance = new MarchSound();
                }

                return instance;
            }
        }

        /// <summary>
        /// Counting happens before the home-scene check in PlaySound, so the counter keeps tracking
        /// volleys while in the home scene.
        /// </summary>
        public void ProTypeAndPlaySound(TypeEnum type)
        {
            bool ret = ProCurPlayerCounter(type);
            if (ret == false)
                return;

            PlaySound(type);
        }

        public void EnterHomeScene()
        {
            isEnterHomeSence = true;
        }

        public void EnterWorldScene()
        {
            isEnterHomeSence = false;

            // These calls go straight to PlaySound and bypass the counter, so a FireStart replayed
            // here does not raise it.
            if (TSingleton<MarchManager>.Instance.IsHaveCurPlayerMarchEntity())
            {
                PlaySound(TypeEnum.Battle);
            }
            else
            {
                PlaySound(TypeEnum.Explore);
            }

            if (TSingleton<MarchManager>.Instance.IsHaveCurPlayerMarchEntity())
            {
                PlaySound(TypeEnum.FightStart);
            }

            if (TSingleton<MarchManager>.Instance.IsHaveCurPlayerMarchEntityFiringMissile())
            {
                PlaySound(TypeEnum.FireStart);
            }

            if (TSingleton<MarchManager>.Instance.IsHaveCurPlayerSpyEntity())
            {
                PlaySound(TypeEnum.Spy);
            }
        }

        /// <summary>
        /// Leaves the home-scene flag unchanged.
        /// </summary>
        public void Clear()
        {
            curTrueStateType = TypeEnum.None;
            curPlayFireStartCounter = 0;
        }

        bool ProCurPlayerCounter(TypeEnum type)
        {
            if (type == TypeEnum.Keep || type == TypeEnum.None)
                return false;

            // Two FireStarts leave the counter at 2 and play only the first. FireEnd down to 1 is
            // silent, and FireEnd down to 0 plays. The counter is not clamped, so an extra FireEnd
            // plays and leaves -1; the next FireStart then plays and brings it back to 0.
            if (type == TypeEnum.FireStart)
            {
                int nowCounter = curPlayFireStartCounter;
                curPlayFireStartCounter++;
                if(nowCounter > 0)
                {
                    return false;
                }
            }
            else if(type == TypeEnum.FireEnd)
            {
                curPlayFireStartCounter--;
                if(curPlayFireStartCounter > 0)
                {
                    return false;
                }
            }

            return true;
        }

        void PlaySound(TypeEnum type)
        {
            if (isEnterHomeSence)
                return;

            curTrueStateType = type;
            EventCallBack callBack = null;
            // Types without a callback, such as Keep or None, are only recorded.
            callBackDic.TryGetValue(curTrueStateType, out callBack);
            if (callBack != null)
                callBack();
        }

        void Battle()
        {
            AudioManager.Instance.Battle();
        }

        void Explore()
        {
            AudioManager.Instance.Explore();
        }

        void FightStart()
        {
            AudioManager.Instance.FightStart();
        }

        void FightEnd()
        {
            AudioManager.Instance.FightEnd();
        }

        void FireStart()
        {
            AudioManager.Instance.FireStart();
        }

        void FireEnd()
        {
            AudioManager.Instance.FireEnd();
        }

        void Spy()
        {
            AudioManager.Instance.Spy();
        }
    }
}
