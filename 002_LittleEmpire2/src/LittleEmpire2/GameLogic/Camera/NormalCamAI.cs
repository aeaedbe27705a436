/*
 * Drives the perspective camera in the normal map view. Public input methods (CamMove, RotateCam,
 * CamLookScale, ChangeView) only set targets and flags; LateUpdate does the per-frame motion. Each
 * frame it runs one exclusive mode by priority: scripted auto move, move away, move in, then the
 * surround effect. Otherwise it runs the free-camera steps in order: a tilt around the look point,
 * eased panning toward _movingTo, spring-back into the playable X-Z rectangle and height band
 * while no finger touches, yaw lerp, and zoom. The look point is where the camera's forward ray
 * meets the terrain, as reported by LogicSceneMgr. The surround effect is a state machine: LerpIn,
 * then Surrounding (or Pause), then LerpOut, then NotSurrounding.
 */
using UnityEngine;
using LittleEmpire2.Base.Util;
using VALRORIO.Utils;

namespace LittleEmpire2.GameLogic.Camera
{
	internal class NormalCamAI : CameraAI
    {
		public enum SurroundState
		{
			NotSurrounding,
			LerpIn,
			Surrounding,
			LerpOut,
			Pause
		}
        delegate float LerpCurveFunc(float t);

        /// <summary>
        /// Vector3.zero means no surround is queued. A queued centre is played when the current
        /// tilt finishes, so a centre exactly at the origin cannot be queued.
        /// </summary>
        private Vector3 _cacheSurroundingCenterPosition = Vector3.zero;
        /// <summary>
        /// Ease(3) maps t to t cubed, so both surround lerps start slowly and speed up.
        /// </summary>
        private LerpCurveFunc _lerpInCurve = Ease(3f);
        private LerpCurveFunc _lerpOutCurve = Ease(3f);

        //> Normal cam config:
		private const float MinRotateScreenOffset = 10f;
		/// <summary>
		/// AutoMoveOffsetX is the gain for the edge spring-back and AutoMoveOffsetZ the gain for
		/// pan speed. Rotate180Angle is used as the minimum speed in both.
		/// </summary>
		private const float AutoMoveOffsetX = 7f;
		private const float AutoMoveOffsetZ = 15f;
		public static readonly int SelectionLayer = LayerMask.NameToLayer("Selection");
		public static readonly int CollisionLayer = LayerMask.NameToLayer("Collision");
		private const float Rotate180Angle = 0.5f;
		/// <summary>
		/// Used as the minimum yaw lerp speed in degrees per second, and as the width in world
		/// units of the band outside the playable area where panning outward fades to zero.
		/// </summary>
		private const float CameraCosineHalfFragSize = 10;
		/// <summary>
		/// Height band the camera is pushed back into while no touches are active, and against
		/// which zoom steps are damped.
		/// </summary>
		private const float LookScaleMinY = 14.14f;
		private const float LookScaleMaxY = 100f;
		private const float CamLookScaleForceReduceFactor = 0.25f;
		private const float CamLookScaleForceReduceFactorAfter = 0.083333f;
		private const float CamLookScaleForceFactor = 0.003f;
		private const float LookScaleMinRecoverFactor = 6f;
		private const float LookScaleMaxRecoverFactor = 15f;
		private const float MinLookScaleRecoverSpeed = 0.5f;
		/// <summary>
		/// Negative, so forward * AutoMoveSpeed points backwards from the camera; AutoMoveUpdate
		/// flips the sign for moving in.
		/// </summary>
		private const float AutoMoveSpeed = -100f;
		private const float AutoMoveInFactor = 1f;
		public bool _autoMoveCam;
		private Vector2 _speedOfAutoMove;
		public float _cameraMovingLerpTotalTime;
		private Vector3 _autoMoveDestPosition;
		public bool _rotateAround;
		private float _movingAcc;
		private float _forceMoveAcc;
		private Vector3 _rotateCenter;
		private bool _camToAutoMove;
		private bool _autoMoveIn;
		private bool _autoMoveAway;
		private float _roateYAngle;
		private Vector3 _cameraLookFrom;
		private float _linearZoomSize;
		private float _lookScaleForce;
		private bool _lerped;
		private float _rotateAroundAngle;
		private UnityEngine.GameObject _selectionCameraGO;
		/// <summary>
		/// X-Z rectangle where Rect.y holds world z: x runs from -96 to 24 and z from -32 to 76.
		/// </summary>
		private Rect _playableArea = new Rect(-96f, -32f, 120f, 108f);

		//> Surrounding config:
		private const float SurroundingLerpInTimePerUnit = 0.04f;
		/// <summary>
		/// Lerp durations scale with distance: for example, a 50-unit move takes 50 * 0.04 = 2
		/// seconds.
		/// </summary>
		private const float SurroundingLerpOutTimePerUnit = 0.04f;
		private const float SurroundingHeightOffset = 2f;
		private const float MinSurroundingRadius = 15.0f;
		private const float InitSpinSpeed = 60.0f;
		private const float FullRoundDegree = 360.0f;
        
		private SurroundState _surroundingState;
		private float _surroundingStartTime;
		private float _surroundingLerpNeedTime;
		private Vector3 _surroundingAnchorInWorld;
		private bool _pauseAfterLerpIn;
		private float _surroundedDegree;
		private Vector3 _surroundingLerpTargetPos;
		private Quaternion _surroundingLerpTargetRot;
		private Vector3 _surroundingOriginalPos;
		private Quaternion _surroundingOriginalRot;
		public float CamLookScaleOffset = 0.1f;
		public float CamMoveSpeed = 1f;
		public int CameraRotateYDir = 1;
		public float ScreenOffsetMoveFactor = 0.04f;
		public Vector3 _movingTo = Vector3.zero;

        //> Result of calculation
		private float _linearizationFactor = 1f;
		private float _tanLookDownAngle;
		public float OrthographicCamSize;
		public float CamAngleRate;
		public float RotateAngleRate;
		/// <summary>
		/// -1 while no building is focused; the city sets it when it starts.
		/// </summary>
		public int CurFocusBuildingId = -1;
        private GameObject _sceneLightGo;

		public NormalCamAI(int camId,GameCamera gameCamera) : base(camId , gameCamera)
		{			
		}

		/// <summary>
		/// Symmetric S curve t^p / (t^p + (1 - t)^p), equal to 0.5 at t = 0.5.
		/// </summary>
		private static LerpCurveFunc EaseInOut(float easeAmount)
        {
            float easePower = easeAmount;
            return (float t) =>
            {
                float valuePow = Mathf.Pow(t, easePower);
                return valuePow / (valuePow + Mathf.Pow(1 - t, easePower));
            };
        }

        private static LerpCurveFunc Ease(float easeAmount)
        {
            float easePower = easeAmount;
            return (float t) =>
            {
                return Mathf.Pow(t, easePower);
            };
        }

        public SurroundState CurrentSurroundingState { get { return _surroundingState; } }

		public void SetCacheSurroundingCenterPosition(Vector3 pos)
		{
			_cacheSurroundingCenterPosition = pos;
		}

        /// <summary>
        /// _selectionCameraGO is created on the first Active call, so this property needs the AI to
        /// have been activated.
        /// </summary>
        public bool IsSelectionCameraActive
        {
			get { return _selectionCameraGO.activeSelf; }
			set { _selectionCameraGO.SetActive(value); }
		}
		
		/// <summary>
		/// Applies the parameters, then removes the Selection layer from the main camera so that
		/// only the overlay selection camera draws it. With AutoMoveIn set, the camera starts 100
		/// units behind CamPos along its forward (AutoMoveSpeed * AutoMoveInFactor = -100), and
		/// LateUpdate flies it forward until it reaches _cameraLookFrom's height. The selection
		/// camera is created once and reused on later activations.
		/// </summary>
		public override void Active (CameraAIParam p)
		{		
			this.cam.Orthographic = false;
			NormalCamAIParam camParam = p as NormalCamAIParam;
			this.cam.OrthographicSize = camParam.OrthSize;
			this.cam.Position = this._cameraLookFrom = camParam.CamPos;
			this.cam.Rotaion = camParam.CamRot;
			this.cam.FarClipPlane = camParam.CamFar;
			this.cam.NearClipPlane = camParam.CamNear;
			this.OrthographicCamSize = camParam.BarrageSize;
			this.CamAngleRate = camParam.CamAngleRate;
			this.RotateAngleRate = camParam.OrthSize;
			this.CamLookScaleOffset = camParam.LookScaleOffset;
			this.CamMoveSpeed = camParam.CamMoveSpeed;
			this.ScreenOffsetMoveFactor = camParam.ScreenOffsetMoveFactor;
			this._cameraMovingLerpTotalTime = camParam.m_zoomDuration;
			this._autoMoveIn = camParam.AutoMoveIn;
			this._autoMoveAway = false;
			this.cam.UnityCamera.cullingMask &= ~(1 << (SelectionLayer & 31));

			if (this._autoMoveIn)
				this.cam.Position = camParam.CamPos + this.cam.UnityCamera.transform.forward * AutoMoveSpeed * AutoMoveInFactor;
			
			this.CalculateTanLookDownAngle();
			if (null == this._selectionCameraGO) {
				this._selectionCameraGO = this.CreateCamera("SelectionCamera", this.cam.UnityCamera.depth + 1, 1 << SelectionLayer);
			}
			
			base.Active(p);
		}

		/// <summary>
		/// Copies the main camera's settings, renders one depth later and clears only depth, so it
		/// draws on top of the main image. Parenting it to the main camera makes it follow every
		/// move.
		/// </summary>
		private GameObject CreateCamera(string cameraGOName, float cameraDepth, int cullingMask)
		{
			GameObject cameraGO = new GameObject(cameraGOName);
			UnityEngine.Camera camera = cameraGO.AddComponent<UnityEngine.Camera>();
			camera.CopyFrom(this.cam.UnityCamera);
			camera.depth = cameraDepth;
			camera.clearFlags = CameraClearFlags.Depth;
			camera.cullingMask = cullingMask;
			camera.transform.parent = this.cam.UnityCamera.gameObject.transform;
			return cameraGO;
		}

		/// <summary>
		/// Divides the horizontal distance to the terrain hit by the camera's absolute y. Example:
		/// at y = 20, with a hit 20 units away horizontally, tan = 1 and the factor is about 1.414.
		/// A y of 0 gives 0, which avoids dividing by zero.
		/// </summary>
		private void CalculateTanLookDownAngle()
		{
			Vector3 cameraPos = this.cam.UnityCamera.transform.position;
			Ray ray = new Ray(cameraPos, this.cam.UnityCamera.transform.forward);
			Vector3 cameraLookAt = App.Instance.LogicSceneMgr.GetTerrainInsect(ray);
			this._tanLookDownAngle = cameraPos.y == 0f ? 0f : (Vector2.Distance(new Vector2(cameraPos.x, cameraPos.z), new Vector2(cameraLookAt.x, cameraLookAt.z)) / cameraPos.y);
			this._linearizationFactor = Mathf.Sqrt(1f + this._tanLookDownAngle * this._tanLookDownAngle);
		}

		private Vector3 GetCameraLookAt()
		{
			Ray ray = new Ray(this.cam.Position, this.cam.UnityCamera.transform.forward);
			return App.Instance.LogicSceneMgr.GetTerrainInsect(ray);
		}
		
		/// <summary>
		/// The first four modes each return early, so they exclusively own the camera for that
		/// frame, in the order given.
		/// </summary>
		public override void LateUpdate()
		{		
				/***plot cam is auto move***/				
				if (_autoMoveCam)
				{
					AutoMoveCamUpdate();
					return;					
				}
			
				if (_autoMoveAway)
				{
					AutoMoveUpdate(true);				
					return;
				}
			
				if (_autoMoveIn)
				{					
					AutoMoveUpdate(false);
					return;				
				}
			
				if (_surroundingState != SurroundState.NotSurrounding) 
				{
					SurroundingUpdate();
					return;
				}
			
				if (_rotateAround)
				{
					// The tilt advances 80 degrees per second, capped at 3 degrees per frame. At
					// 60 fps that is about 1.33 degrees per frame, so 40 degrees take about 30
					// frames. ConstrainLookAt then pulls the look point back into the playable
					// area.
					float deltaScale = App.Instance.Clock.ElapsedTimeFloat * 80.0f;
					if (deltaScale > 3.0f)
						deltaScale = 3.0f;
					_rotateAroundAngle += deltaScale;
					this.cam.UnityCamera.transform.RotateAround(this._rotateCenter, this.cam.UnityCamera.transform.right, CameraRotateYDir * deltaScale);
					
					//rotate constrain
					this.ConstrainLookAt();

					// After 40 degrees, the direction is flipped for the next ChangeView and any
					// queued surround effect starts.
					if (_rotateAroundAngle > 40.0f)
					{
						CameraRotateYDir = -CameraRotateYDir;
						_rotateAround = false;
						_rotateAroundAngle = 0;

						if (this._cacheSurroundingCenterPosition != Vector3.zero)
						{
							PlaySurroundingEffect(_cacheSurroundingCenterPosition);
							this._cacheSurroundingCenterPosition = Vector3.zero;
						}
					}
				}
				
				// A second finger cancels the pan and pins _movingTo to the current position, so
				// the spring-back code does not drag the camera toward an old target.
				if (Input.touchCount > 1 && this._camToAutoMove == true)
				{
					this._camToAutoMove = false;					
					this._movingTo = cam.Position;
				}
				else if (this._camToAutoMove)
				{
					// While tilting, the frame ends here, skipping the spring-back, yaw and zoom
					// steps.
					if (this._rotateAround)
						return ;
					
	    		    Vector3 dir = this._movingTo - this.cam.Position;
							
                    float curV = dir.magnitude;
				    // Speed is 15 times the remaining distance per second, with a floor of 0.5, so
				    // the pan decays smoothly yet still finishes. Example: 2 units away gives 30
				    // units/s, and at dt = 0.02 the step is 0.6; once a step reaches the remaining
				    // distance, the camera snaps onto the target.
				    this._cameraMovingLerpTotalTime = Mathf.Max(curV * AutoMoveOffsetZ, Rotate180Angle);	
					
					float curDis = Mathf.Min(this._cameraMovingLerpTotalTime * App.Instance.Clock.ElapsedTimeFloat, curV);
					if (curDis == curV)
					{
						this._camToAutoMove = false;
						this.cam.Position = this._movingTo;				
					}
					else
						this.cam.Position += dir.normalized * curDis;
			    }
			
				// With no fingers down, the look point is pushed back inside the rectangle at 7
				// times the overshoot per second, with a floor of 0.5. Example: a look x of -100
				// moves at (−96 + 100) * 7 = 28 units/s. _movingTo follows each correction so that
				// panning does not pull back out.
				if (Input.touchCount == 0)
				{
					Vector3 cameraLookAt = GetCameraLookAt();
					float xOffset = 0;
					float zOffset = 0;
					
					if (cameraLookAt.x < this._playableArea.xMin)
					{
						xOffset = Mathf.Max((this._playableArea.xMin - cameraLookAt.x)  * AutoMoveOffsetX, Rotate180Angle);
					}else if(cameraLookAt.x >  this._playableArea.xMax)
					{
						xOffset = Mathf.Min((this._playableArea.xMax - cameraLookAt.x) * AutoMoveOffsetX, -Rotate180Angle);
					}

					if (cameraLookAt.z < this._playableArea.yMin)
					{
						zOffset = Mathf.Max((this._playableArea.yMin - cameraLookAt.z) * AutoMoveOffsetX, Rotate180Angle);
					}else if(cameraLookAt.z >  this._playableArea.yMax)
					{
						zOffset = Mathf.Min((this._playableArea.yMax - cameraLookAt.z) * AutoMoveOffsetX, -Rotate180Angle);
					}
					
					if (xOffset != 0 || zOffset != 0)
					{
						Vector3 moveToPos  = this.cam.Position = this.cam.Position + App.Instance.Clock.ElapsedTimeFloat * new Vector3(xOffset ,0 ,zOffset);
						this._movingTo = moveToPos;
					}
					
					Vector3 curPos = this.cam.Position;
					// Below the height band, the camera backs out along its forward at max(0.5,
					// deficit * 6) per second, capped at the deficit times _linearizationFactor so
					// it does not overshoot. Above the band it moves in the same way with a factor
					// of 15.
					if (curPos.y < LookScaleMinY)
					{
                        Vector3 moveToPos = this.cam.Position = this.cam.Position - this.cam.UnityCamera.transform.forward * Mathf.Min(App.Instance.Clock.ElapsedTimeFloat * Mathf.Max(MinLookScaleRecoverSpeed, (LookScaleMinY - this.cam.Position.y) * LookScaleMinRecoverFactor), (LookScaleMinY - this.cam.Position.y) * _linearizationFactor);
						this._movingTo = moveToPos;
					}
					else if (curPos.y > LookScaleMaxY)
					{
                        Vector3 moveToPos = this.cam.Position = this.cam.Position + this.cam.UnityCamera.transform.forward * Mathf.Min(App.Instance.Clock.ElapsedTimeFloat * Mathf.Max(MinLookScaleRecoverSpeed, (this.cam.Position.y - LookScaleMaxY) * LookScaleMaxRecoverFactor), (this.cam.Position.y - LookScaleMaxY) * _linearizationFactor);
						this._movingTo = moveToPos;
					}
					
					// Lifting every finger ends any zoom in progress.
					this._lookScaleForce = 0;
				}				
			
				// Yaw speed is 15 times the remaining angle per second, at least 10 degrees per
				// second. Example: 30 degrees left gives 450 deg/s, and 0.5 left is raised to 10.
				// The final step is clamped to the remainder, which ends the lerp; the pivot is
				// the terrain hit recomputed every frame.
				if (_lerped)
				{
					float rotateAngle = (_roateYAngle - _movingAcc);
					
					float lerpAngle = rotateAngle * 15.0f;
					
					if (Mathf.Abs(lerpAngle) < CameraCosineHalfFragSize)
					{						
						lerpAngle = CameraCosineHalfFragSize * Mathf.Sign(rotateAngle);
					}
					
					float angle = lerpAngle * App.Instance.Clock.ElapsedTimeFloat;					
					if (Mathf.Abs(angle) > Mathf.Abs(rotateAngle))
					{
						angle = rotateAngle;
						rotateAngle = 0;
					}
												
					_movingAcc +=  angle;
					
					Ray ray = new Ray(this.cam.Position, this.cam.UnityCamera.transform.forward);
					_rotateCenter = App.Instance.LogicSceneMgr.GetTerrainInsect(ray);
					this.cam.UnityCamera.transform.RotateAround(this._rotateCenter, Vector3.up, angle);

					if (rotateAngle == 0)
					{
						this._lerped = false;
						this._roateYAngle = 0;
						this._movingAcc = 0;
					}
				}
				
				// _forceMoveAcc chases the zoom target at 20 times the gap per second. Each step
				// moves along forward by auxDis * 0.003 * camera height, so zoom feels
				// proportional to height. Example: auxDis 10 at y = 50 gives 1.5 units.
				if (_lookScaleForce != 0)
				{					
					float deltaDis = (_linearZoomSize - _forceMoveAcc);
					float auxDis = deltaDis * 20.0f * App.Instance.Clock.ElapsedTimeFloat;
					
					if (Mathf.Abs(auxDis) > Mathf.Abs(deltaDis))
					{
						auxDis =  deltaDis;
					}
					
					_forceMoveAcc += auxDis;
					Vector3 AccelerateOffset = (cam.UnityCamera.transform.forward * auxDis) * CamLookScaleForceFactor;
					Vector3 cur = AccelerateOffset * cam.Position.y;
					Vector3 firstRay = cam.Position;
					// These are the forward offsets whose vertical part roughly equals the drop to
					// LookScaleMinY (or the rise to LookScaleMaxY). Steps past them are scaled
					// down by 0.25 (or 0.083333) per unit of excess and reach zero after 4 (or
					// about 12) units.
					Vector3 caliberate = (firstRay.y - LookScaleMinY) * cam.UnityCamera.transform.forward * _linearizationFactor;
					Vector3 caliberateEx = (firstRay.y - LookScaleMaxY) *  cam.UnityCamera.transform.forward * _linearizationFactor;

					if (cur.y < caliberate.y && cur.y < 0)
					{						
						float factor = 1 - (caliberate.y - cur.y) * CamLookScaleForceReduceFactor;
						cur *= Mathf.Max(0, factor);							
					}
					else if (cur.y > caliberateEx.y && cur.y > 0)
					{
						float factor = 1 - (cur.y - caliberateEx.y) * CamLookScaleForceReduceFactorAfter;
						cur *=  Mathf.Max(factor, 0);
					}
							
					cam.Position += cur;
				}
		}
		
		//plot cam is auto update
		private void AutoMoveUpdate(bool isAutoMoveAway)
		{
			Transform trans = this.cam.UnityCamera.transform;
			Vector3 pos = trans.position;
			Vector3 dis = trans.forward * AutoMoveSpeed * App.Instance.Clock.ElapsedTimeFloat;

			int factor;
        	if (isAutoMoveAway)
				factor = 1;
			else
				factor = -1;
				
			trans.position = pos + dis * factor;
						
			if(this._autoMoveIn)
			{				
				if (cam.Position.y <= this._cameraLookFrom.y)
				{
					this._autoMoveIn = false;
					this.cam.UnityCamera.transform.position = this._cameraLookFrom;
				}				
			}			
		}

		//plot cam is auto move
		private void AutoMoveCamUpdate()
		{
			Vector3 diff = _autoMoveDestPosition - cam.UnityCamera.transform.position;
			this.cam.UnityCamera.transform.position += diff * 0.05f;
			
			if(_autoMoveCam == true)
			{
				if((_autoMoveDestPosition - cam.UnityCamera.transform.position).magnitude <= 0.2f)
				{
					_autoMoveCam = false;
					this.cam.UnityCamera.transform.position = _autoMoveDestPosition;
				}
			}
		}
		
		/// <summary>
		/// The speed vector is used as a one-off X-Z offset from the current position.
		/// </summary>
		public void AutoMoveCam(Vector2 speed)
		{
			this._autoMoveCam = true;
			this._speedOfAutoMove = speed;
			this._autoMoveDestPosition = cam.UnityCamera.transform.position + new Vector3(_speedOfAutoMove.x,0,_speedOfAutoMove.y);			
		}
		
		public void MoveAway()
		{
			_autoMoveAway = true;
		}
		
		public void MoveIn()
		{
			this._autoMoveIn = true;
		}
		
		/// <summary>
		/// Ignored while a tilt, pan or yaw lerp is running; the pivot is captured once here and
		/// kept for the whole tilt.
		/// </summary>
		public void ChangeView()
		{
			if (_rotateAround || _camToAutoMove || this._lerped) return;
			Ray ray = new Ray(cam.Position, cam.UnityCamera.transform.forward);
			_rotateCenter = App.Instance.LogicSceneMgr.GetTerrainInsect(ray);
			this._rotateAround = true;
		}
		
		/// <summary>
		/// Angles accumulate, so several calls before the lerp finishes add up into one rotation.
		/// </summary>
		public void RotateCam(float rotateAngle)
		{
			if (_rotateAround || this._camToAutoMove)
				return;
			
			_roateYAngle += rotateAngle;
			_lerped = true;
		}
		
		/// <summary>
		/// Ignored during a tilt or yaw lerp. Moving further out from the rectangle is scaled by
		/// max(1 - overshoot / 10, 0) squared. Example: 5 units out gives 0.5² = 0.25, and 10 or
		/// more gives 0; moving back inward is never slowed.
		/// </summary>
		public void CamMove(Vector2 dis)
		{
			if (!this._rotateAround && ! _lerped)
			{
				Vector3 cameraLookAt = GetCameraLookAt();
				float factorX = 1.0f;
				float factorZ = 1.0f;
				
				
				if(cameraLookAt.x < this._playableArea.xMin && dis.x < 0)
				{
					factorX = Mathf.Max(1 - (this._playableArea.xMin - cameraLookAt.x) / CameraCosineHalfFragSize , 0);
				}
				else if(cameraLookAt.x > this._playableArea.xMax && dis.x > 0)
				{
					factorX = Mathf.Max(1 - (cameraLookAt.x - this._playableArea.xMax) / CameraCosineHalfFragSize , 0);
				}
				
				if(cameraLookAt.z < this._playableArea.yMin && dis.y < 0)
				{
					factorZ = Mathf.Max(1 - (this._playableArea.yMin - cameraLookAt.z) / CameraCosineHalfFragSize , 0);
				}
				else if(cameraLookAt.z > this._playableArea.yMax && dis.y > 0)
				{
					factorZ = Mathf.Max(1 - (cameraLookAt.z - this._playableArea.yMax) / CameraCosineHalfFragSize , 0);
				}
				
				factorX = Mathf.Pow(factorX,2);
				factorZ = Mathf.Pow(factorZ,2);
				this._movingTo = this.cam.Position + new Vector3(dis.x * factorX ,0, dis.y * factorZ) * this.CamMoveSpeed;
				
				this._cameraMovingLerpTotalTime = Mathf.Max(Vector3.Distance(this._movingTo,this.cam.Position) * AutoMoveOffsetZ, Rotate180Angle);
				
				this._camToAutoMove = true;							
			}		
		}
		
		// Rotate and translate within the constraints of the global (orthogonal) X-Z plane...
		private void ConstrainLookAt()
		{

			Vector3 lookAt =  GetCameraLookAt();
			
			float dis =  Vector3.Distance(cam.Position,lookAt);
			
			
			lookAt.x = BattleMath.Constrain(lookAt.x, _playableArea.xMin, _playableArea.xMax);
			lookAt.z = BattleMath.Constrain(lookAt.z, _playableArea.yMin, _playableArea.yMax);
			
			this.cam.UnityCamera.transform.position = lookAt - this.cam.UnityCamera.transform.forward * dis;
		}
		
		public void PrepareLookScale()
		{
			_lookScaleForce = 0;
		}
		
		/// <summary>
		/// Ignored during a tilt or pan. The first call after the force is zero sets both the
		/// target and the accumulator, so the first step is zero; later calls only move the target.
		/// </summary>
		public void CamLookScale(float linearZoomSize)
		{
			if (this._rotateAround || this._camToAutoMove)
				return;
			
			this._linearZoomSize = linearZoomSize;
				
			if (_lookScaleForce == 0)			
				this._forceMoveAcc = this._lookScaleForce= this._linearZoomSize;			
		}

		/// <summary>
		/// Surrounding spins about the anchor at 60 degrees per second using Time.deltaTime, so a
		/// full turn takes 6 seconds and then starts LerpOut. Finishing LerpOut restores the exact
		/// original pose. Pause does nothing until LerpOut is called.
		/// </summary>
		private void SurroundingUpdate()
		{
			if (_surroundingState == SurroundState.LerpIn)
			{
				if (LerpCameraUpdate(true))
				{
					if (_pauseAfterLerpIn)
						_surroundingState = SurroundState.Pause;
					else
						DoSurrounding();
				}
			}
			else if (_surroundingState == SurroundState.Surrounding)
			{
				float deltaDegree = Time.deltaTime * InitSpinSpeed;
				this.cam.UnityCamera.transform.RotateAround(_surroundingAnchorInWorld, Vector3.up, deltaDegree);
				_surroundedDegree += deltaDegree;
				if (_surroundedDegree >= FullRoundDegree)
					LerpOut();
			}
			else if (_surroundingState == SurroundState.LerpOut)
			{
				if (LerpCameraUpdate(false))
				{
					_surroundingState = SurroundState.NotSurrounding;
					this.cam.Position = _surroundingOriginalPos;
					this.cam.Rotaion = _surroundingOriginalRot;
				}
			}
			else if (_surroundingState != SurroundState.Pause)
			{
				Logger.LogWarning("Unexpected SurroundingUpdate() invoke for unknown surrounding state.");
			}
		}

		public void PlaySurroundingEffect(Vector3 centerPosition)
		{
			LerpIn(centerPosition, false);
		}

		/// <summary>
		/// The target lies 15 units from the centre along the centre-to-camera direction, raised 2
		/// units. Example: a camera at (0, 30, -40) with the centre at the origin gives a direction
		/// of (0, 0.6, -0.8) and a target of (0, 11, -12). The rotation aims from the original
		/// position at the centre. The anchor keeps the target height, so the spin stays level. If
		/// the camera is already at the target, the lerp is skipped.
		/// </summary>
		public void LerpIn(Vector3 centerPosition, bool pauseAfterLerpIn)
		{
			_pauseAfterLerpIn = pauseAfterLerpIn;
			_surroundingOriginalPos = this.cam.Position;
			_surroundingOriginalRot = this.cam.Rotaion;
			_surroundingLerpTargetPos = (this.cam.Position - centerPosition).normalized * MinSurroundingRadius + centerPosition + new Vector3(0, SurroundingHeightOffset, 0);
			_surroundingLerpTargetRot = Quaternion.LookRotation((centerPosition - this.cam.Position).normalized);
			_surroundingAnchorInWorld = new Vector3(centerPosition.x, _surroundingLerpTargetPos.y, centerPosition.z);

			if (_surroundingLerpTargetPos != this.cam.Position)
				DoSurroundingLerpIn();
			else if (!_pauseAfterLerpIn)
				DoSurrounding();
			else
				_surroundingState = SurroundState.Pause;
		}

		private void DoSurroundingLerpIn()
		{
			_surroundingStartTime = Time.time;
			_surroundingLerpNeedTime = Vector3.Distance(_surroundingLerpTargetPos, this.cam.Position) * SurroundingLerpInTimePerUnit;
			_surroundingState = SurroundState.LerpIn;
		}

		private void DoSurrounding()
		{
			_surroundingState = SurroundState.Surrounding;
			_surroundedDegree = 0;
		}

		/// <summary>
		/// Public, so it is the way to leave Pause. The duration is based on the distance from the
		/// surround target back to the saved original position.
		/// </summary>
		public void LerpOut()
		{
			_surroundingState = SurroundState.LerpOut;
			_surroundingLerpNeedTime = Vector3.Distance(_surroundingLerpTargetPos, _surroundingOriginalPos) * SurroundingLerpOutTimePerUnit;
			_surroundingStartTime = Time.time;
		}

		/// <summary>
		/// Progress is elapsed time over the needed time, clamped to 0..1 and shaped by t cubed in
		/// both directions. Rotation is lerped only when the two rotations differ. It reports
		/// completion when the eased t reaches 1.
		/// </summary>
		private bool LerpCameraUpdate(bool isLerpIn)
		{
			float t = Mathf.Clamp01((Time.time - _surroundingStartTime) / _surroundingLerpNeedTime);
			if (isLerpIn)
			{
				t = _lerpInCurve(t);
				this.cam.Position = Vector3.Lerp(_surroundingOriginalPos, _surroundingLerpTargetPos, t);
				if (_surroundingOriginalRot != _surroundingLerpTargetRot)
					this.cam.Rotaion = Quaternion.Lerp(_surroundingOriginalRot, _surroundingLerpTargetRot, t);
			}
			else
			{
				t = _lerpOutCurve(t);
				this.cam.Position = Vector3.Lerp(_surroundingLerpTargetPos, _surroundingOriginalPos, t);
				if (_surroundingOriginalRot != _surroundingLerpTargetRot)
					this.cam.Rotaion = Quaternion.Lerp(_surroundingLerpTargetRot, _surroundingOriginalRot, t);
			}

			return t >= 1f;
		}
	}
}
