/*
 * Holds one shared context object, created on the first call to instance(), that keeps a
 * SystemSetting and three drag helpers, each built the first time it is read. init() must run
 * before m_systemSetting is used, because until then that field is null. DragBoss finds or builds
 * a scene object that carries its component, and getMonsterBossGo maps string codes to that
 * helper's objects.
 */
using UnityEngine;

namespace SDK.Lib
{
    public class Ctx
    {
        public static Ctx m_instance;

        public SystemSetting m_systemSetting;

        private PutSetMonsterBoss m_DragBoss;
        public PutSetMonsterBoss DragBoss
        {
            get
            {
                // Unity's overloaded equality also treats a destroyed component as null, so the
                // lookup and creation run again after the boss object has been destroyed.
                if (m_DragBoss == null)
                {
                    // Reuses an object already placed at this fixed scene path before creating a
                    // new one.
                    GameObject tempGo = GameObject.Find("GameRoot/WorldScene/SceneRoot/FakeBossRoot");
                    if (tempGo == null)
                    {
                        tempGo = new GameObject("FakeBossRoot");
                        // Passing false keeps the local transform, so the new root sits exactly at
                        // SceneRootGo's origin.
                        tempGo.transform.SetParent(WorldSceneManager.instance.SceneRootGo.transform, false);
                        tempGo.transform.localPosition = Vector3.zero;
                    }

                    // Adds PutSetMonsterBoss only when the found object lacks it, so the object
                    // never gets a second copy.
                    m_DragBoss = tempGo.GetComponent<PutSetMonsterBoss>();
                    if (m_DragBoss == null)
                    {
                        m_DragBoss = tempGo.AddComponent<PutSetMonsterBoss>();
                    }
                }

                return m_DragBoss;
            }
            set
            {
                // Assigning null makes the next read repeat the scene lookup.
                m_DragBoss = value;
            }
        }

        private PutSetHomeMove m_DragHome;
        public PutSetHomeMove DragHome
        {
            get
            {
                if (m_DragHome == null)
                {
                    m_DragHome = new PutSetHomeMove();
                }
                return m_DragHome;
            }
        }

        private PutSetSuperPit m_DragSuperPit;
        public PutSetSuperPit DragSuperPit
        {
            get
            {
                if (m_DragSuperPit == null)
                {
                    m_DragSuperPit = new PutSetSuperPit();
                }

                return m_DragSuperPit;
            }
        }

        protected World.WorldMapThroneFactory m_worldMapThroneFactory;

        public static Ctx instance()
        {
            if (m_instance == null)
            {
                m_instance = new Ctx();
            }
            return m_instance;
        }

        protected void preInit()
        {
            m_systemSetting = new SystemSetting();
        }

        protected void interInit()
        {

        }

        /// <summary>
        /// preInit runs first, so m_systemSetting exists before interInit, which is currently
        /// empty.
        /// </summary>
        public void init()
        {
            preInit();
            interInit();
        }

        /// <summary>
        /// Any code other than the two known strings yields null, but even those two calls build
        /// the boss helper if it does not exist yet.
        /// </summary>
        public GameObject getMonsterBossGo(string goCode)
        {
            if ("BossGo" == goCode)
            {
                return DragBoss.Go;
            }
            if ("BossUiGo" == goCode)
            {
                return DragBoss.UiGo;
            }

            return null;
        }
    }
}
