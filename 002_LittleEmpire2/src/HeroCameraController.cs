/*
 * Plays a transition into a hero view: it fades a scene in, crossfades two groups of lights, turns
 * the hero root and flies GameCamera along a spline inside a screen rectangle that follows the UI.
 * Start must run first: it records every scene material's shader, makes each material transparent
 * with zero alpha, turns openLight off and records the closeLight and global ambient, fog and
 * lightmap settings. StartTransfer saves the camera pose and hero rotation and sets start, which
 * lets Update advance three progress values each frame. ResetCamera restores what Start and
 * StartTransfer recorded and clears start, so the transition can be played again.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroCameraController : MonoBehaviour
{
	public GameObject GameCamera;
	public Transform[] movePath;
	public Transform[] lookPath;
	/// <summary>
	/// These objects get a render queue one above the scene materials, so they draw after the
	/// fading scene.
	/// </summary>
	public GameObject[]	prioRendererObj;
	public GameObject lookTarget;
	
	public float moveSpeed;
	
	public Transform marginLeftTop;
	public Transform marginRightBottom;
	public Transform sceneObj;
	public Camera uiCamera;
	
	public Light[] openLight;
	public Light[] closeLight;
	public GameObject heroRoot;
	public GameObject sceneBox;
	
	/// <summary>
	/// Distinct materials of every MeshRenderer under sceneObj; index i here matches
	/// originalShader[i].
	/// </summary>
	private List<Material> mats = new List<Material>();
	
	private bool start;
	private float[] originalLightIntensity;
	private float[] closeOriginalLightIntensity;
	private Shader[] originalShader;
	
	private float percentage;
	private float percentageScene;
	private float percentageLight;
	
	private Vector3 cameraPos;
	private Quaternion cameraRot;
	private Vector3 heroRootRot;
	private float fieldOfView;
	
	private Color ambientColor;
	private Color fogColor;
	private float fogStart;
	private float fogEnd;
	private LightmapData[] lmData;
	
	public GUISkin skin;
	
	// Use this for initialization
	void Start ()
	{
		// The list of materials is built once, so renderers added under sceneObj later are not
		// faded or restored.
		MeshRenderer[] meshRenders = sceneObj.GetComponentsInChildren<MeshRenderer>();
		foreach(MeshRenderer meshRender in meshRenders)
		{
			if(null != meshRender)
			{
				foreach(Material material in meshRender.materials)
				{
					if(!mats.Contains(material))
						mats.Add(material);					
				}
			}
		}
		// Shaders are saved before the swap so Update can put them back once the fade-in
		// completes.
		originalShader = new Shader[mats.Count];
		int renderQueue = 0;
		for( int count = 0; count < mats.Count; count++)
		{
			originalShader[count] = mats[count].shader;
			mats[count].shader = Shader.Find("Legacy Shaders/Lightmapped/Transparent/Diffuse");
			mats[count].color = new Color(1,1,1,0);
			// After the loop this holds the last material's queue (0 if there are none), and the
			// prio objects are placed one above it.
			renderQueue = mats[count].renderQueue;
		}
		
		if(null != prioRendererObj)
		{
			for( int count = 0; count < prioRendererObj.Length; count++)
			{
				prioRendererObj[count].renderer.material.renderQueue = renderQueue + 1;
			}
		}

		// Open lights start dark and Update raises them toward these saved intensities.
		originalLightIntensity = new float[openLight.Length];
		for( int count = 0; count < openLight.Length; count++)
		{
			originalLightIntensity[count] = openLight[count].intensity;
			openLight[count].intensity = 0;
		}
		closeOriginalLightIntensity = new float[closeLight.Length];
		for( int count = 0; count < closeLight.Length; count++)
		{
			closeOriginalLightIntensity[count] = closeLight[count].intensity;
		}
		
		// uiCamera must carry a GUIShowAnim, and each scale step it reports recomputes the
		// viewport so the 3D view stays inside the animated UI frame.
		GUIShowAnim anim = uiCamera.GetComponent<GUIShowAnim>();
		anim.ScaleUpdateCallback +=OnScaleUpdate;
		
		// Global render settings are saved here so ResetCamera can undo the fog, ambient and
		// lightmap changes made by StartTransfer.
		ambientColor = RenderSettings.ambientLight;
		fogColor = RenderSettings.fogColor;
		fogStart = RenderSettings.fogStartDistance;
		fogEnd = RenderSettings.fogEndDistance;
		lmData = LightmapSettings.lightmaps;
	}
	
	private void OnScaleUpdate(float scale)
	{
		UpdateCameraViewport();
	}
	
	/// <summary>
	/// True between StartTransfer and ResetCamera.
	/// </summary>
	public bool IzOn
	{
		get {return start;}
	}
	
	/// <summary>
	/// Maps the two UI marker transforms to a normalized camera rect; Rect starts at the
	/// bottom-left, so y comes from the bottom-right marker. Example: on a 1000x500 screen with
	/// markers at (100,400) and (600,100), the rect is x 0.1, y 0.2, w 0.5, h 0.6.
	/// </summary>
	public void UpdateCameraViewport()
	{
		Vector3 left = uiCamera.WorldToScreenPoint(marginLeftTop.transform.position);
		Vector3 right = uiCamera.WorldToScreenPoint(marginRightBottom.transform.position);

		float imageX = left.x / Screen.width;
		float imageW = (right.x - left.x) / Screen.width;
		float imageY = right.y / Screen.height;
		float imageH = (left.y  - right.y )/ Screen.height;
		
		// A rect smaller than 1% of the screen in either direction, or one with inverted markers,
		// is ignored and the previous rect is kept.
		if(imageW < 0.01f || imageH < 0.01f)
			return;
		
		GameCamera.camera.rect = new Rect(imageX,imageY,imageW,imageH);
	}
	
	void OnDestroy()
	{
		List<Material> destroyList = new List<Material>();
		foreach(Material mat in destroyList)
		{
			Object.Destroy(mat);
		}
	}
	
	public void ResetCamera()
	{
		// Acts only while a transition is active; otherwise the saved pose fields may not have
		// been filled yet.
		if(start)
		{
			GameCamera.transform.position = cameraPos;
			GameCamera.transform.rotation = cameraRot;
			GameCamera.camera.fieldOfView = fieldOfView;
			heroRoot.transform.rotation = Quaternion.Euler(heroRootRot);
			
			
			percentage = 0;
			percentageScene = 0;
			percentageLight = 0;
			
			
			// Materials go back to transparent with zero alpha so the next StartTransfer fades
			// them in again from nothing.
			for(int i = 0; i < mats.Count;i++)
			{
				mats[i].shader =  Shader.Find("Legacy Shaders/Lightmapped/Transparent/Diffuse");
				mats[i].color = new Color(1,1,1,0);
			}
			for( int count = 0; count < openLight.Length; count++)
			{
				
				openLight[count].intensity = 0;
			}
			
			for( int count = 0; count < closeLight.Length; count++)
			{
				closeLight[count].intensity = closeOriginalLightIntensity[count];
			}
			
			RenderSettings.ambientLight = ambientColor;
			RenderSettings.fogColor = fogColor;
			RenderSettings.fogStartDistance = fogStart;
			RenderSettings.fogEndDistance = fogEnd;
			LightmapSettings.lightmaps = lmData;
			
			sceneBox.SetActive(false);
			start = false;
		}
	}

	public void StartTransfer()
	{
		// The guard stops a second call from overwriting the saved pose with a mid-transition one.
		if(!start)
		{
			cameraPos = GameCamera.transform.position;
			cameraRot = GameCamera.transform.rotation;
			fieldOfView = GameCamera.camera.fieldOfView;
			heroRootRot = heroRoot.transform.rotation.eulerAngles;
			
			RenderSettings.ambientLight = new Color(8f/255f,10f/255f,21f/255f,1);
			RenderSettings.fogColor = new Color(85f/255f,113f/255f,222f/255f,1);
			RenderSettings.fogStartDistance = 5;
			RenderSettings.fogEndDistance = 18;
			
			LightmapSettings.lightmaps = null;

			// The scene box stays hidden until Update finishes the scene fade.
			sceneBox.SetActive(false);

			start = true;
		}
	}
	
	/// <summary>
	/// The three progress values rise at different rates: lights and camera at moveSpeed per
	/// second, the scene and hero turn at twice that. With moveSpeed 0.5, the scene finishes in 1 s
	/// and the camera in 2 s.
	/// </summary>
	void Update ()
	{
		if(movePath.Length == 0 || lookPath.Length ==0 || !start)
			return;
		
		// Open lights scale up by the progress value while close lights scale down by its
		// complement.
		if(percentageLight != 1)
		{
			percentageLight = percentageLight + moveSpeed * Time.deltaTime * 1;
			for( int count = 0; count < openLight.Length; count++)
			{
				openLight[count].intensity = originalLightIntensity[count] * percentageLight;
			}
			for( int count = 0; count < closeLight.Length; count++)
			{
				closeLight[count].intensity = closeOriginalLightIntensity[count] * (1 - percentageLight);
			}
			
			if(percentageLight > 1)
			{
				percentageLight = 1;
			}
		}
		
		if(percentageScene != 1)
		{
			percentageScene = percentageScene + moveSpeed * Time.deltaTime * 2;
			for(int i = 0; i < mats.Count;i++)
			{
				mats[i].color = new Color(1,1,1,percentageScene);
			}
			// The Euler angles are interpolated component by component from the saved rotation
			// toward (0, 90, 0).
			heroRoot.transform.rotation = Quaternion.Euler(heroRootRot + ( new Vector3(0,90,0) - heroRootRot ) * percentageScene);
			// Once the fade passes 1, the original opaque shaders return and the scene box
			// appears; the clamp to 1 stops this block for the rest of the transition.
			if( percentageScene > 1)
			{
				for(int i = 0; i < mats.Count;i++)
				{
					mats[i].shader =  originalShader[i];
				}
				
				sceneBox.SetActive(true);
				
				percentageScene = 1;
			}
		}
		
		if(percentage != 1)
		{
			// The camera is placed on movePath and aimed at the same fraction of lookPath, so both
			// paths are walked in step.
			iTween.PutOnPath(GameCamera,movePath,percentage);
			GameCamera.transform.LookAt(iTween.PointOnPath(lookPath,percentage));
			percentage = percentage + moveSpeed * Time.deltaTime ;

			// The field of view widens from 30 to 60 as progress goes from 0 to 1; at 0.5 it is
			// 45.
			GameCamera.camera.fieldOfView = 30 + 30 * percentage;

			if(percentage > 1)
			{
				percentage = 1;
			}
		}
	}
	
	void OnDrawGizmos()
    {
        iTween.DrawPath(movePath,Color.magenta);
		iTween.DrawPath(lookPath,Color.cyan);
		
		Gizmos.color = Color.black;
		Gizmos.DrawLine(GameCamera.transform.position,lookTarget.transform.position);
    }
	
	 /// <summary>
	 /// While active, draws an empty skinned box over this object's camera area; GUI y runs
	 /// downward, hence Screen.height minus yMax.
	 /// </summary>
	 void OnGUI()
    {
		if (null != skin && start)
        {
            GUI.skin = skin;
            Camera camera = transform.camera;
            GUI.Box(
                new Rect(
                    camera.pixelRect.x,
                    Screen.height - camera.pixelRect.yMax,
                    camera.pixelWidth,
                    camera.pixelHeight),
                    string.Empty);
        }
    }
}
