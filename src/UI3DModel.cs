/*
 * Shows a pooled 3D model inside a RawImage. Setting modelName frees any previous model and, after
 * a short delay, spawns a render camera from the shared camera pool, gives it a new RenderTexture
 * the size of this rect, parents the model under the camera and points the RawImage at that
 * texture. Disabling the object, or setting the name again, returns the camera and model to their
 * pools and destroys the texture.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using PathologicalGames;
using SolbeTro;

[RequireComponent(typeof(RawImage))]
public class UI3DModel : MonoBehaviour
{ 
    [SerializeField]
    string modelname;
	
    public bool IsInitAnim ;

    Transform modelTran;
    Transform cameraTran;
    RenderTexture renderTexture;

    Camera rtCamera;
    RawImage rawImage;
    Coroutine createRoutine;

    /// <summary>
    /// Shared by all instances and looked up once, by the first Awake.
    /// </summary>
    static SpawnPool PoolCamera;
    static SpawnPool PoolEffect;
    public string modelName
    {
        get{ return modelname; }
        set{
            modelname = value;
            // Clearing first means a quick second assignment cancels the pending creation rather
            // than spawning twice.
            recovery();
            createRoutine = StartCoroutine(CreatCamera());
        }
    }

	void Awake () {
		
		rawImage =gameObject.GetComponent<RawImage>();
		if (rawImage == null)
		{
			rawImage = gameObject.AddComponent<RawImage>();
		}
		if(PoolCamera == null)
		{
			PoolCamera = PoolManager.Pools["Camera2D"];
			PoolEffect = PoolManager.Pools["UIModel"];
		}
	}
    public RectTransform rectTransform
    {
        get
        {
            return transform as RectTransform;
        }
    }
    void OnEnable()
    {
    }
    IEnumerator CreatCamera()
    {
		yield return new WaitForSeconds(0.1f);
        if (!gameObject.activeSelf || rawImage == null)
            yield break;
        if(!string.IsNullOrEmpty(modelName))
        {
            cameraTran = PoolCamera.Spawn("Camera2D");
            if (cameraTran == null) yield break;
            cameraTran.name = name + "To2DCamera";
            rtCamera = cameraTran.GetComponent<Camera>();
            // sizeDelta equals the displayed size only when the anchors don't stretch; the 24
            // gives the texture a depth buffer for the 3D model.
            renderTexture = new RenderTexture((int)rectTransform.sizeDelta.x, (int)rectTransform.sizeDelta.y, 24);
            renderTexture.antiAliasing = 4;
            rtCamera.targetTexture = renderTexture;
			
			modelTran = PoolEffect.Spawn(modelName,true);
            modelTran.SetParent(cameraTran, false);
            // The whole hierarchy is moved to the Effectfor2D layer only when the root isn't
            // already on it; child layers are not checked separately.
            if (modelTran.gameObject.layer != LayerMask.NameToLayer("Effectfor2D")) GameObjectExtendUtil.SetLayerRecursive(modelTran, LayerMask.NameToLayer("Effectfor2D"));
            InitAnim(modelTran);
            rawImage.enabled = true;
            rawImage.texture = renderTexture;
        }
        else
            rawImage.enabled = false;
    }

    void InitAnim(Transform modelTran)
    {
		if(IsInitAnim)
		{
			PartnerAnimManager anim= modelTran.GetComponent<PartnerAnimManager>();
			if(anim)
			{
				anim.Init ();
				anim.Enter ();
			}
		}
    }

    void OnDisable()
    {
        recovery();
    }
    void recovery()
    {
        // The coroutine is stopped first so that it cannot spawn anything after the cleanup below.
        if (createRoutine != null)
        {
            StopCoroutine(createRoutine);
            createRoutine = null;
        }
        if (modelTran != null)
        {
            // The model goes back to its pool before the camera it is parented under.
            PoolEffect.Despawn(modelTran);
            modelTran = null;
        }
        if (rtCamera != null)
        {
            PoolCamera.Despawn(cameraTran);
            rtCamera = null;
        }
        if (renderTexture != null)
        {
            Destroy(renderTexture);
        }
        if (rawImage != null)
            rawImage.enabled = false;
    }

}
