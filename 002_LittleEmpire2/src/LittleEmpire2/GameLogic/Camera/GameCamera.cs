/*
 * Wraps one Unity camera together with a registry of camera AIs keyed by id, and passes camera
 * properties and coordinate conversions straight through to that camera. Callers register AIs with
 * RegisterAI and switch between them with ActiveCameraAI; from then on, LateUpdate drives only the
 * current AI, and only while a camera is set and enabled. IsAABBVisible culls bounds by combining
 * per-corner outcodes from ClipWorldPos. Release tears down every registered AI and destroys the
 * camera's GameObject. Most properties dereference the wrapped camera directly, so UnityCamera
 * must be assigned before they are used.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LittleEmpire2.Base.Util;

namespace LittleEmpire2.GameLogic.Camera
{
	public class GameCamera
	{		
		/// <summary>
		/// Outcode bits: each frustum side has its own bit, so one corner's flags can be ORed
		/// together and the masks of several corners ANDed.
		/// </summary>
		private const int CLIP_INSIDE = 0;
		private const int CLIP_LEFT = 1;
		private const int CLIP_RIGHT = 2;
		private const int CLIP_TOP = 4;
		private const int CLIP_BOTTOM = 8;
		private const int CLIP_FAR = 16;
		private const int CLIP_NEAR = 32;
		
		private UnityEngine.Camera _camera;
		
		private CameraAI _currentCamAI;
		/// <summary>
		/// Keyed by each AI's CameraAiId; Dictionary.Add in RegisterAI throws if that id is already
		/// present.
		/// </summary>
		private Dictionary<int, CameraAI> _registerdCamAIs = new Dictionary<int, CameraAI>();
		private Vector3 _upVector = Vector3.up;
		private Vector3 _lookAt = Vector3.zero;

		// Set by the battle-observe and first-person AIs on activation.
		public bool ShakeCamera;
		public float originalFov;
		public float MidFreezing;
		public float Back2Normal;
		
		
		public GameCamera()
		{	
		}
		
		public CameraAI CurCameraAI
		{
			get
			{
				return _currentCamAI;	
			}
			// Assigns the AI directly, without calling DeActive on the old one or Active on the
			// new one as ActiveCameraAI does.
			set
			{
				_currentCamAI = value;
			}
		}
		
		public UnityEngine.Camera UnityCamera
		{
			get { return _camera; }
			// Replacing the camera with a different instance destroys the previous camera's whole
			// GameObject. Assigning the same instance again is a no-op.
			set
			{
				if (null != _camera)
				{
					if (_camera.GetInstanceID() ==  value.GetInstanceID())
						return;

					UnityEngine.Object.Destroy(_camera.gameObject);
				}

				_camera = value;
			}
		}
		
		public bool Enable
		{
			get { return UnityCamera.enabled; }
			set	{ UnityCamera.enabled = value; }
		}
		
		public bool Orthographic
		{
			get { return _camera.orthographic; }
			set { _camera.orthographic = value; }
		}
		
		public float OrthographicSize
		{ 
			get { return _camera.orthographicSize; }
			set { _camera.orthographicSize = value; }
		}
		
		public Rect PixelRect
		{
			get { return _camera.pixelRect; }
			set { _camera.pixelRect = value; }
		}
		
		public float FieldOfView
		{
			get	{ return _camera.fieldOfView; }
			set	{ _camera.fieldOfView = value; }
		}
		
		public float Aspect
		{
			get { return _camera.aspect; }
			set { _camera.aspect = value; }
		}
		
		public float NearClipPlane
		{
			get { return _camera.near; }
			set { _camera.near = value; }
		}
		
		public float FarClipPlane
		{ 
			get { return _camera.far; }
			set { _camera.far = value; }
		}
		
		public Vector3 Position
		{
			get	{ return _camera.transform.position; }
			set	{ _camera.transform.position = value; }
		}
		
		public Quaternion Rotaion
		{
			get	{ return _camera.transform.rotation; }
			set	{ _camera.transform.rotation = value; }
		}
		
		/***object-space orientation****/
		public Vector3 EulerAngles
		{
			get { return _camera.transform.eulerAngles; }
			set { _camera.transform.eulerAngles = value; }
		}
		
		public Vector3 UpVector
		{
			get { return _upVector; }
		}
		
		public Vector3 LookAtPoint
		{
			get	{ return _lookAt; }
		}
		
		public Matrix4x4 CWMatrix
		{
			get
			{ 	
				return _camera.worldToCameraMatrix;
			}
		}
		
		public Matrix4x4 CWInverseMatrix
		{
			get
			{	
				return _camera.cameraToWorldMatrix;
			}
		}
		
		public Matrix4x4 ProjectionMatrix
		{
			get
			{	
				return _camera.projectionMatrix;
			}
		}

		/// <summary>
		/// Each registered AI gets Release before the registry is cleared. _currentCamAI itself is
		/// left as it is.
		/// </summary>
		public void Release()
		{
			foreach (CameraAI camAI in this._registerdCamAIs.Values)
			{
				camAI.Release();
			}
			
			_registerdCamAIs.Clear();
			
			if (null != _camera)
			{
				UnityEngine.Object.Destroy(_camera.gameObject);
				_camera = null;
			}
		}

		/// <summary>
		/// Does nothing until a camera is assigned and enabled, so the current AI never runs
		/// against a missing or disabled camera.
		/// </summary>
		public void LateUpdate()
		{
			if (null == _camera)
			{
				return;
			}
			
			if (!this.Enable)
			{
				return;
			}
			
			if (null != _currentCamAI)
			{
				this._currentCamAI.LateUpdate();
			}
		}
		
		/// <summary>
		/// Active the camera AI
		/// </summary>
		/// <param name='id'>
		/// Identifier.
		/// </param>
		public void ActiveCameraAI(int id ,CameraAIParam p)
		{
			if (!_registerdCamAIs.ContainsKey(id))
			{
			 	Logger.Log("unknown cam ai: " + id);
				return;
			}
			
			if (null != this._currentCamAI)
				this._currentCamAI.DeActive();
			
			this._currentCamAI = this._registerdCamAIs[id];
			this._currentCamAI.Active(p);
		}
		
		/// <summary>
		/// Reapplies the parameters if the given camera AI is the active one
		/// </summary>
		/// <param name='id'>
		/// Identifier.
		/// </param>
		public void UpdateCameraAI(int id ,CameraAIParam p)
		{
			if (!_registerdCamAIs.ContainsKey(id))
			{
				Logger.Log("unknown cam ai: " + id);
				return;
			}
			else if (this._currentCamAI != _registerdCamAIs[id])
				return;
						
			this._currentCamAI.Active(p);
		}
		
		/// <summary>
		/// Gets the camera AI.
		/// </summary>
		/// <returns>
		/// The camera AI.
		/// </returns>
		/// <param name='id'>
		/// Identifier.
		/// </param>
		public CameraAI GetCameraAI(int id)
		{			
			if (!_registerdCamAIs.ContainsKey(id))
			{
				Logger.Log("unknown cam ai: " + id);
				return null;
			}
			
			return this._registerdCamAIs[id];
		}
		
		/// <summary>
		/// Regists the camera AI
		/// </summary>
		public void RegisterAI(CameraAI aiToRegister)
		{
			if (null == aiToRegister)
				return;
			
			this._registerdCamAIs.Add(aiToRegister.CameraAiId, aiToRegister);		
		}
		
		/// <summary>
		/// Unregister the given id
		/// </summary>
		/// <param name='id'>
		/// Identifier.
		/// </param>
		public void UnRegisterAI(int id)
		{
			if (this._registerdCamAIs.ContainsKey(id))
				this._registerdCamAIs.Remove(id);
		}
		
		/// <summary>
		/// Records the target and up vector, so UpVector and LookAtPoint report this call's values;
		/// rotating the camera in any other way leaves them as they were.
		/// </summary>
		public void LookAt(Vector3 worldPosition, Vector3 upVector)
		{
			this._upVector = upVector;
			this._lookAt = worldPosition;
			_camera.transform.LookAt(worldPosition, upVector);
		}
		
		/// <summary>
		/// Starts with every bit set and ANDs in the outcode of each corner, walking all eight by
		/// changing one coordinate at a time. Once the mask reaches 0, no single side has every
		/// corner tested so far outside it, and the box counts as visible. Example: one corner left
		/// (1) and one right (2) give 1 &amp; 2 = 0, so true. If all eight corners are left, the
		/// mask stays 1, so false. Invalid bounds return false.
		/// </summary>
		public bool IsAABBVisible(Bounds bounds)
		{			
			if (MathUtil.IsBoundsInvalide(bounds))
				return false;
						
			int mask = (int)(255);
			
			Vector3 p0 = bounds.min;
			mask &= ClipWorldPos(p0);
			
			if (mask == 0)
				return true;
			
			p0.z = bounds.max.z;
			mask &= ClipWorldPos(p0);			
			
			if (mask == 0)
				return true;
							
			p0.y = bounds.max.y;
			mask &= ClipWorldPos(p0);
			
			if (mask == 0)
				return true;
			
			p0.z = bounds.min.z;
			mask &= ClipWorldPos(p0);
			
			if (mask == 0)
				return true;
			
			p0.x = bounds.max.x;
			mask &= ClipWorldPos(p0);
							
			if (mask == 0)
				return true;
			
			p0.z = bounds.max.z;
			mask &= ClipWorldPos(p0);
			
			if (mask == 0)
				return true;
			
			p0.y = bounds.min.y;
			mask &= ClipWorldPos(p0);
			
			if (mask == 0)
				return true;
			
			p0.z = bounds.min.z;
			mask &= ClipWorldPos(p0);
			
			if (mask == 0)
				return true;
			return false;			
		}

		
		public Vector3 ScreenToWorldPoint(Vector3 screenPoint)
		{
			return _camera.ScreenToWorldPoint(screenPoint);
		}
		
		public Vector3 ScreenToViewportPoint(Vector3 screenPoint)
		{
			return _camera.ScreenToViewportPoint(screenPoint);
		}
		
		public Vector3 WorldToScreenPoint(Vector3 worldPoint)
		{
			return _camera.WorldToScreenPoint(worldPoint);
		}
		
		public Vector3 WorldToViewportPoint(Vector3 worldPoint)
		{
			return _camera.WorldToViewportPoint(worldPoint);
		}
		
		public Vector3 ViewportToScreenPoint(Vector3 viewPortPoint)
		{
			return _camera.ViewportToScreenPoint(viewPortPoint);
		}
		
		public Vector3 ViewportToWorldPoint(Vector3 viewPortPoint)
		{
			return _camera.ViewportToWorldPoint(viewPortPoint);
		}
		
		public Ray ViewportPointToRay(Vector3 viewPortPoint)
		{			
			return _camera.ViewportPointToRay(viewPortPoint);
		}
		
		public Ray ScreenPointToRay(Vector3 screenPoint)
		{
			return _camera.ScreenPointToRay(screenPoint);
		}

		/// <summary>
		/// Viewport x and y lie in 0..1 when on screen. Viewport z is the distance in world units
		/// in front of the camera, so it is compared with the clip plane distances, and points
		/// behind the camera get CLIP_NEAR.
		/// </summary>
		private int ClipWorldPos(Vector3 p)
    	{
			int mask = 0;
			
			Vector3 p0 = WorldToViewportPoint(p);
			
			if (p0.x < 0)
				mask |= CLIP_LEFT;
            else if (p0.x > 1)
				mask |= CLIP_RIGHT;
			
			if (p0.y < 0)
				mask |= CLIP_BOTTOM;
			else if (p0.y > 1)
				mask |= CLIP_TOP;
			
   			if (p0.z < NearClipPlane)
				mask |= CLIP_NEAR;
			else if (p0.z > FarClipPlane)
				mask |= CLIP_FAR;
			
			return mask;
		}
		
		/// <summary>
		/// Builds a standalone camera with a far plane of 1024, tags it MainCamera and keeps it
		/// across scene loads.
		/// </summary>
		private UnityEngine.Camera CreateDefCamera()
		{
			var go = new GameObject();
			go.name = "default_camera";
			UnityEngine.Camera cam = go.AddComponent<UnityEngine.Camera>();
			cam.farClipPlane = 1024;
			cam.cullingMask = LayerMask.NameToLayer("Everything");
			// XOR toggles the GUI and Water bits of whatever mask the "Everything" lookup
			// produced. The & 31 keeps the shift within 0..31 even when a lookup returns -1 (-1 &
			// 31 = 31).
			cam.cullingMask = cam.cullingMask ^ (1 << (LayerMask.NameToLayer("GUI") & 31));
            cam.cullingMask = cam.cullingMask ^ (1 << (LayerMask.NameToLayer("Water") & 31));

			cam.tag = "MainCamera";
			cam.backgroundColor = UnityEngine.Color.black;
			
			// Adds an AudioListener only if none is present, so the GameObject never ends up with
			// two.
			AudioListener listener = go.GetComponent<AudioListener>();
			if (null == listener)
				go.AddComponent<AudioListener>();
			
			GameObject.DontDestroyOnLoad(go);
			return cam;
			
		}
	}				
}
