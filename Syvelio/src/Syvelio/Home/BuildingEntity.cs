/*
 * Drives one building slot of the home scene: its model, the UI attached to it and its Lua-side
 * counterpart. Setup only stores the slot ID and position, and Init must run after it. Init places
 * the object, finds the model and UI children, pulls the function-button and time-bar prefabs from
 * the pool, keeps the model's starting material, creates the Lua entity and lays out five marker
 * objects that workers walk between. Select changes UI draw order and tells the Lua entity at
 * once, then at the end of the frame enables or disables the animators and sets their parameters
 * through UpdateAnimation. The material methods swap the model between a generated transparent
 * material and its normal look, and OnUpdate forwards each frame to the Lua table.
 */
using Syvelio.Common;
using Syvelio.Scene;
using LuaInterface;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Syvelio.Home
{
    public class BuildingEntity : CachedMono
    {
        public int SlotID { get; private set; }


        /// <summary>
        /// Table returned by the Lua CreateEntity call. It stays null if that call returns nothing,
        /// and then Select and OnUpdate skip their Lua calls.
        /// </summary>
        public LuaTable luaObject;

        #region View

        public Transform ModelRoot { get; private set; }

        public Transform ModelEntity { get; private set; }

        public Animator ModelEntityAnimator { get; private set; }
        /// <summary>
        /// Optional second animator, set by SetBuildTreeAnimation. It gets the same enabled state,
        /// bool and trigger as the model animator.
        /// </summary>
        public Animator ModelEntityTree;

        public Transform ModelUIRoot { get; private set; }

        /// <summary>
        /// Animator parameter hashes for the "selected" bool and the "select" trigger, computed in
        /// Init. Both are 0 until then, so UpdateAnimation relies on Init having run.
        /// </summary>
        private int selectedParamID = 0;
        private int selectPrarmID = 0;
        private Animator timebarGroupAnimator = null;
        private Canvas functionBtnCanvas = null;
        private Canvas timebarGroupCanvas = null;
        /// <summary>
        /// Material the model had at Init. SetBuildNormalState uses it to restore the model after
        /// SetBuildLv0State has replaced the material.
        /// </summary>
        private Material originalMat;
        private MeshRenderer modelMeshRenderer = null;
        /// <summary>
        /// Groups that SetUIParent creates lazily to hold this building's detached UI. They are
        /// null until then, which is why every use checks them for null.
        /// </summary>
        private RectTransform entityTextGroup = null;
        private RectTransform entityImgGroup = null;

        private Canvas entityTextGroupCanvas = null;
        private Canvas entityImgGroupCanvas = null;

        /// <summary>
        /// Sorting layer names. They must exist in the project's sorting layers for the canvases to
        /// move between them.
        /// </summary>
        private const string DefaultSortLayer = "Default";
        private const string SelectedSortLayer = "SelectedLayer";
        #endregion

        #region Effect
        /// <summary>
        /// Marker GameObjects built in Init. Worker reads them as the points it stands on and walks
        /// between. The list is null before Init.
        /// </summary>
        public ArrayList listPos { get; private set; }

        #endregion
        Vector3 pos = Vector3.zero;
        /// <summary>
        /// Only records the values; nothing in the scene changes until Init applies the position.
        /// </summary>
        public void Setup(int slotID, Vector3 pos)
        {
            this.SlotID = slotID;
            this.pos = pos;
        }

        public void Init()
        {
            // The position is local to the parent that BuildingManager chose for this object.
            CachedTransform.localPosition = pos;

            // These children are required: if model_Root or build_model is missing, Find returns
            // null and the next lookup throws.
            ModelRoot = CachedTransform.Find("model_Root");

            ModelEntity = ModelRoot.Find("build_model");

            ModelEntityAnimator = ModelEntity.GetComponent<Animator>();
            selectedParamID = Animator.StringToHash("selected");
            selectPrarmID = Animator.StringToHash("select");

            // ModelUIRoot and the function-button canvas come from the same UIS object.
            ModelUIRoot = CachedTransform.Find("ui/UI_Root/UIS");

            Transform tempFunBtnCanvasTra = CachedTransform.Find("ui/UI_Root/UIS");
            if (tempFunBtnCanvasTra != null)
                functionBtnCanvas = tempFunBtnCanvasTra.GetComponent<Canvas>();

            Transform functionBtnRoot = CachedTransform.Find("ui/UI_Root/UIS/FunctionBtnRoot");
            // SetParent with worldPositionStays false keeps the pooled prefab's local layout under
            // its anchor.
            GameObject functionBtnObj = ResourcePoolManager.Instance.GetObjectFromPool("Prefabs/World/Home/UI_InnerCityFunctionBtn");
            functionBtnObj.name = "UI_InnerCityFunctionBtn";
            functionBtnObj.transform.SetParent(functionBtnRoot, false);

            Transform timebarGroupRoot = CachedTransform.Find("ui/UI_Root/UIS/TimeBarRoot");
            GameObject timebarGroupObj = ResourcePoolManager.Instance.GetObjectFromPool("Prefabs/World/Home/UI_TimeBarGroup");
            timebarGroupObj.name = "UI_TimeBarGroup";
            timebarGroupObj.transform.SetParent(timebarGroupRoot, false);
            Transform timebarGroup = timebarGroupObj.transform;
            timebarGroupAnimator = timebarGroupObj.GetComponent<Animator>();

            modelMeshRenderer = ModelEntity.GetComponent<MeshRenderer>();
            if (modelMeshRenderer != null)
            {
                originalMat = modelMeshRenderer.material;
            }

            CreateLuaEntity();
            listPos = new ArrayList();
            // The marker layout comes from the mesh bounds: firstPos.x is the height minus 1, and
            // firstPos.y is minus the rounded value of half the width plus 2. For a mesh of size
            // (6, 4, z), firstPos is (3, -5).
            Mesh mesh = ModelEntity.GetComponent<MeshFilter>().mesh; ;
            Vector3 size = mesh.bounds.size;
            Vector3 firstPos = new Vector3(size.y - 1, -Mathf.Round((size.x / 2) + 2), 0);
            GameObject posRoot = new GameObject("posRoot");
            posRoot.transform.SetParent(ModelRoot.transform, false);
            // Slot 1 rotates the whole marker set 270 degrees about Z. The markers are children of
            // posRoot, so they rotate with it.
            if (SlotID == 1)
                posRoot.transform.localRotation = Quaternion.Euler(0, 0, 270);
            // Markers 0 to 2 share x and step down in y by 3. Markers 3 and 4 share the last y and
            // step left in x by 2, forming an L. With firstPos (3, -5) the markers are (3, 1), (3,
            // -2), (3, -5), (1, -5) and (-1, -5).
            for (int i = 0; i < 5; ++i)
            {
                float curPosX = i <= 2 ? firstPos.x : firstPos.x - ((i - 2) * 2);
                float curPosY = i <= 2 ? firstPos.y + ((2 - i) * 3) : firstPos.y;
                GameObject pos = new GameObject("pos" + i);
                // localPosition is set before parenting with worldPositionStays false, so these
                // values become offsets inside posRoot.
                pos.transform.localPosition = new Vector3(curPosX, curPosY, 0);
                pos.transform.SetParent(posRoot.transform, false);
                listPos.Add(pos);
            }
        }

        /// <summary>
        /// The Lua call runs only while luaObject is null, so repeated calls do nothing once it is
        /// set. The Lua function receives the slot ID and this component, and only a first return
        /// value that is a table is kept.
        /// </summary>
        public void CreateLuaEntity()
        {
            if (luaObject == null)
            {
                object[] ret = LuaManager.getInstance().CallFunction("HomeEntityManager.CreateEntity", new object[] { SlotID, this });
                if (ret != null && ret.Length > 0)
                    luaObject = ret[0] as LuaTable;
            }
        }

        /// <summary>
        /// Selecting moves this building's UI groups last among their siblings and onto the
        /// selected sorting layer, so they draw above other buildings' groups. Deselecting only
        /// puts the layer back. The Lua entity is told straight away, while the animator change
        /// waits for the end of the frame.
        /// </summary>
        public void Select(bool select)
        {
            if (select)
            {
                if (entityImgGroup != null)
                    entityImgGroup.SetAsLastSibling();
                if (entityTextGroup != null)
                    entityTextGroup.SetAsLastSibling();

                if (entityTextGroupCanvas != null)
                    entityTextGroupCanvas.sortingLayerName = SelectedSortLayer;
                if (entityImgGroupCanvas != null)
                    entityImgGroupCanvas.sortingLayerName = SelectedSortLayer;
            }
            else
            {
                if (entityTextGroupCanvas != null)
                    entityTextGroupCanvas.sortingLayerName = DefaultSortLayer;
                if (entityImgGroupCanvas != null)
                    entityImgGroupCanvas.sortingLayerName = DefaultSortLayer;
            }

            if (luaObject != null)
                luaObject.CallFunc("Select", new object[] { select });

            // Unity cannot start a coroutine on an inactive object, so an inactive building gets
            // no animator change here.
            if (CachedGameObject.activeInHierarchy)
                StartCoroutine(SetAnimatorActive(select));
        }

        /// <summary>
        /// Applies the enabled state after the current frame has finished rendering, then sets the
        /// parameters through UpdateAnimation.
        /// </summary>
        IEnumerator SetAnimatorActive(bool active)
        {
            yield return new WaitForEndOfFrame();

            if (ModelEntityAnimator != null)
            {
                ModelEntityAnimator.enabled = active;
            }
            if (ModelEntityTree != null)
            {
                ModelEntityTree.enabled = active;
            }

            UpdateAnimation(active);
        }

        /// <summary>
        /// Can be called on its own, as BuildingManager.ClearCurrentSelect does, to reset animation
        /// and draw order without the Lua call or the animator enabling that Select performs. Each
        /// animator is skipped while its object is inactive.
        /// </summary>
        public void UpdateAnimation(bool select)
        {
            if (ModelEntityAnimator != null && ModelEntityAnimator.gameObject.activeInHierarchy)
            {
                // The trigger fires only on selection, while the bool follows select in both
                // directions.
                ModelEntityAnimator.SetBool(selectedParamID, select);

                if (select)
                    ModelEntityAnimator.SetTrigger(selectPrarmID);
            }

            if (timebarGroupAnimator != null && timebarGroupAnimator.gameObject.activeInHierarchy)
            {
                timebarGroupAnimator.SetBool(selectedParamID, select);
            }

            if (ModelEntityTree != null && ModelEntityTree.gameObject.activeInHierarchy)
            {
                ModelEntityTree.SetBool(selectedParamID, select);
                if (select)
                    ModelEntityTree.SetTrigger(selectPrarmID);
            }

            // Selected canvases get sorting order 1 and the others get 0, within their sorting
            // layer.
            if (select)
            {
                if (functionBtnCanvas != null)
                    functionBtnCanvas.sortingOrder = 1;
                if (timebarGroupCanvas != null)
                    timebarGroupCanvas.sortingOrder = 1;
            }
            else
            {
                if (functionBtnCanvas != null)
                    functionBtnCanvas.sortingOrder = 0;
                if (timebarGroupCanvas != null)
                    timebarGroupCanvas.sortingOrder = 0;
            }

            // This repeats the layer switch from Select so that callers of this method alone also
            // get it.
            if (select)
            {
                if (entityTextGroupCanvas != null)
                    entityTextGroupCanvas.sortingLayerName = SelectedSortLayer;
                if (entityImgGroupCanvas != null)
                    entityImgGroupCanvas.sortingLayerName = SelectedSortLayer;
            }
            else
            {
                if (entityTextGroupCanvas != null)
                    entityTextGroupCanvas.sortingLayerName = DefaultSortLayer;
                if (entityImgGroupCanvas != null)
                    entityImgGroupCanvas.sortingLayerName = DefaultSortLayer;
            }
        }

        /// <summary>
        /// The given object must have model_Root/build_model. If that path is missing, Find returns
        /// null and the call throws. If the path exists but has no Animator, the field is set to
        /// null.
        /// </summary>
        public void SetBuildTreeAnimation(GameObject go)
        {
            ModelEntityTree = go.transform.Find("model_Root/build_model").GetComponent<Animator>();
        }

        /// <summary>
        /// Replaces the model's material with a new one that uses the transparent shader, the first
        /// material's texture and the given _Alpha. A new material is built on every call.
        /// originalMat is left untouched, so SetBuildNormalState can restore it.
        /// </summary>
        public void SetBuildLv0State(float alpha)
        {
            if (modelMeshRenderer == null)
                return;

            Texture texture = modelMeshRenderer.materials[0].mainTexture;
            var shader = Shader.Find("SYVELIO/Unlit_Transparent");
            Material mat = new Material(shader);
            mat.mainTexture = texture;
            mat.SetTexture("_MainTex", texture);
            mat.SetFloat("_Alpha", alpha);
            modelMeshRenderer.material = mat;
        }

        /// <summary>
        /// If an original material was stored, it is restored unless it is already in use.
        /// Otherwise an opaque-shader material is built from the current texture, and this is
        /// skipped if the first material already uses that shader.
        /// </summary>
        public void SetBuildNormalState()
        {
            if (originalMat != null)
            {
                if (modelMeshRenderer == null || modelMeshRenderer.material == originalMat)
                    return;
                modelMeshRenderer.material = originalMat;
            }
            else
            {
                if (modelMeshRenderer == null)
                    return;

                if (modelMeshRenderer.materials[0].shader.name == "SYVELIO/Unlit_Opache")
                    return;
                Texture texture = modelMeshRenderer.materials[0].mainTexture;
                var shader = Shader.Find("SYVELIO/Unlit_Opache");
                Material mat = new Material(shader);
                mat.mainTexture = texture;
                mat.SetTexture("_MainTex", texture);
                modelMeshRenderer.material = mat;
            }
        }

        /// <summary>
        /// Called every frame by BuildingManager.OnUpdate; does nothing until a Lua entity exists.
        /// </summary>
        public void OnUpdate()
        {
            if (luaObject != null)
                luaObject.CallFunc("Update", new object[0]);
        }

        /// <summary>
        /// Moves every child of ModelUIRoot out of the building. Text children go under the scene's
        /// UITextGroup and all other children under UIImgGroup, each into a group for this building
        /// named after this object. The loop always takes child 0 because reparenting removes it
        /// from ModelUIRoot, so the loop ends when the root is empty. worldPositionStays true keeps
        /// each element where it was on screen.
        /// </summary>
        private void SetUIParent()
        {
            while (ModelUIRoot.childCount > 0)
            {
                Transform tempUI = ModelUIRoot.GetChild(0);
                Text temp = tempUI.gameObject.GetComponent<Text>();
                if (temp != null)
                {
                    // Each group gets its own Canvas with overrideSorting, so Select can switch
                    // its layer and order. Text uses order 1 so it draws over the images at order
                    // 0. The GraphicRaycaster keeps the group's elements clickable.
                    if (entityTextGroup == null)
                    {
                        entityTextGroup = new GameObject(CachedGameObject.name, typeof(RectTransform)).GetComponent<RectTransform>();
                        entityTextGroup.gameObject.layer = 9;
                        entityTextGroup.SetParent(HomeSceneManager.Instance.UITextGroup, false);
                        entityTextGroupCanvas = entityTextGroup.gameObject.AddComponent<Canvas>();
                        entityTextGroupCanvas.overrideSorting = true;
                        entityTextGroupCanvas.sortingLayerName = DefaultSortLayer;
                        entityTextGroupCanvas.sortingOrder = 1;
                        var g = entityTextGroup.gameObject.AddComponent<GraphicRaycaster>();
                        g.ignoreReversedGraphics = false;
                    }
                    tempUI.SetParent(entityTextGroup, true);
                }
                else
                {
                    if (entityImgGroup == null)
                    {
                        entityImgGroup = new GameObject(CachedGameObject.name, typeof(RectTransform)).GetComponent<RectTransform>();
                        entityImgGroup.gameObject.layer = 9;
                        entityImgGroup.SetParent(HomeSceneManager.Instance.UIImgGroup, false);
                        entityImgGroupCanvas = entityImgGroup.gameObject.AddComponent<Canvas>();
                        entityImgGroupCanvas.overrideSorting = true;
                        entityImgGroupCanvas.sortingLayerName = DefaultSortLayer;
                        entityImgGroupCanvas.sortingOrder = 0;
                        var g = entityImgGroup.gameObject.AddComponent<GraphicRaycaster>();
                        g.ignoreReversedGraphics = false;
                    }
                    tempUI.SetParent(entityImgGroup, true);
                }
            }
            // The emptied root is hidden.
            ModelUIRoot.gameObject.SetActive(false);
        }
    }
}
