/*
 * Sets up the attack scene. On Start it registers itself with GameSceneManager and wires input to
 * the scene camera: Setup finds CameraRoot/Camera under this object, adds an InputAction component
 * and sets that camera's AttackCameraController as its current input handler. Entering and leaving
 * the scene toggle this object's active state, and EnableInput turns the InputAction on or off.
 */
using Syvelio.Common;
using UnityEngine;

namespace Syvelio.Scene
{
    public class AttackSceneManager : MonoBehaviour, IScene, IManager
    {
        /// <summary>
        /// Assigned only in Start, so Instance is null until this component has started.
        /// </summary>
        private static AttackSceneManager instance = null;

        public static AttackSceneManager Instance
        {
            get { return instance; }
        }

        private GameObject cachedGameObject;

        public GameObject CachedGameObject
        {
            get
            {
                if (cachedGameObject == null)
                {
                    cachedGameObject = gameObject;
                }

                return cachedGameObject;
            }
        }

        private Transform cachedTransform;

        public Transform CachedTransform
        {
            get
            {
                if (cachedTransform == null)
                {
                    cachedTransform = transform;
                }

                return cachedTransform;
            }
        }

        public Transform ShipBuildRoot { get; private set; }
        public Transform IslandBuildRoot { get; private set; }
        public Transform CameraRoot { get; private set; }

        InputAction inputAction;
        AttackCameraController attackCameraController;

        public SceneIDEnum SceneID
        {
            get
            {
                return SceneIDEnum.Attack;
            }
        }
        
        void Start()
        {
            instance = this;
            GameSceneManager.Instance.RegisterScene(this);
            Setup();
        }

        void Setup()
        {
            // CameraRoot refers to the Camera child inside CameraRoot, not to the CameraRoot node
            // itself.
            CameraRoot = CachedTransform.Find("CameraRoot/Camera");
            
            inputAction = CachedGameObject.AddComponent<InputAction>();
            attackCameraController = CameraRoot.GetComponent<AttackCameraController>();
            // From here on, input events from InputAction go to the camera controller.
            inputAction.curInputMgr = attackCameraController;
        }

        public void EnterScene()
        {
            CachedGameObject.SetActive(true);
        }

        public void LevelScene()
        {
            CachedGameObject.SetActive(false);
        }

        public void OnSceneChanged(SceneIDEnum currentScene)
        {

        }

        public void ClickAction()
        {
        }

        public void Clear()
        {

        }

        public void EnableInput(bool enable)
        {
            // Before Setup has run, inputAction is null and the call does nothing.
            if(inputAction != null)
            {
                inputAction.InputEnabled = enable;
            }
        }

        public void EnableCamera(bool enable)
        {

        }

    }
}
