namespace Pathfinding.RVO {
	/** Internal agent for RVO.
	 * \astarpro */
	public class Agent : IAgent {

		/** Interpolated position of the agent */
		private UnityEngine.Vector3 _position;

		/** Internal use only */
		public float TempRadius;
		public float TempHeight;
		public float TempMaxSpeed;
		public float TempNeighbourDist;
		public float TempHorizon;
		public float TempHorizonObst;
		public float TempWeight;
		/** Internal use only */
		public bool TempLocked = false;
		public int TempMaxNeighbours;

		/** Internal use only */
		public UnityEngine.Vector3 RVOTargetPoint;

		/// <summary>
		/// This is desiredVelocity as it stood at the last BufferSwitch.
		/// </summary>
		public UnityEngine.Vector3 TempDesired;

		public UnityEngine.Vector3 prevPosition;
		
		//Variables used for the RVO calculation
		/** Internal use only */
		private UnityEngine.Vector3 CurrentVelocity;
		/** Internal use only */
		private UnityEngine.Vector3 NewVelocity;
		
		/** Internal use only */
		public Simulator simulator;

		/** Internal use only */
		private UnityEngine.Vector3 _simulationPosition;

		/** Internal use only */
		private UnityEngine.Vector3 _desiredVelocity;

		/** Internal use only */
		private bool _locked;

		/** Internal use only */
		private float _radius;

		/** Internal use only */
		private float _height;

		/** Internal use only */
		private float _maxSpeed;
		
		/** Internal use only */
		private float _neighbourDist;

		/** Internal use only */
		private float _timeHorizon;

		/** Internal use only */
		private float _timeHorizonObst;

		/** Internal use only */
		private UnityEngine.Vector3 _velocity;

		private bool _manualControl;

		/** Internal use only */
		private int _maxNeighbours;

		/** Internal use only */
		private System.Collections.Generic.List<Agent> NeighbourAgents = new System.Collections.Generic.List<Agent>();
		/** Internal use only */
		private System.Collections.Generic.List<float> NeighbourDists = new System.Collections.Generic.List<float>();
		/** Internal use only */
		private System.Collections.Generic.List<ObstacleVertex> TempNeighbours = new System.Collections.Generic.List<ObstacleVertex>();
		/** Internal use only */
		private System.Collections.Generic.List<ObstacleVertex> NewObstacles = new System.Collections.Generic.List<ObstacleVertex>();
		/** Internal use only */
		private System.Collections.Generic.List<float> obstacleDists = new System.Collections.Generic.List<float>();
		/** Internal use only */
		private System.Collections.Generic.List<Line> orcaLines = new System.Collections.Generic.List<Line>();
		private System.Collections.Generic.List<Line> planes = new System.Collections.Generic.List<Line>();

		public Agent (UnityEngine.Vector3 pos) {
			maxSpeed = 2;
			neighbourDist = 15;
			timeHorizon = 2;
			timeHorizonObst = 2;
			height = 5;
			radius = 5;
			maxNeighbours = 10;
			Locked = false;
			RVOTargetPoint = pos;
			// RVOTargetPoint is set first and then copied, so the simulation, previous and drawn
			// positions all start equal.
			SimulationPosition = RVOTargetPoint;
			prevPosition = RVOTargetPoint;
			_position = RVOTargetPoint;
		}

		public static System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch ();
		public static System.Diagnostics.Stopwatch watch2 = new System.Diagnostics.Stopwatch ();

		/** Position used by the simulation steps */
		public UnityEngine.Vector3 SimulationPosition {
			get {
				return _simulationPosition;
			}
			set {
				_simulationPosition = value;
			}
		}

		/** Interpolated position of the agent */
		public UnityEngine.Vector3 Position {
			get {
				return _position;
			}
		}

		/** Internal use only */
		public UnityEngine.Vector3 desiredVelocity {
			get {
				return _desiredVelocity;
			}
			set {
				_desiredVelocity = value;
			}
		}

		/** Internal use only */
		public void Teleport (UnityEngine.Vector3 pos) {
			// All three positions are set, so for any t Interpolate returns pos and the agent does
			// not slide from its old place.
			SimulationPosition = pos;
			_position = pos;
			prevPosition = pos;
		}
		
		/** Locked state of the agent. Locked agents cannot move. */
		public bool Locked {
			get {
				return _locked;
			}
			set {
				_locked = value;
			}
		}
		
		public float radius {
			get {
				return _radius;
			}
			set {
				_radius = value;
			}
		}

		public float height {
			get {
				return _height;
			}
			set {
				_height = value;
			}
		}

		public float maxSpeed {
			get {
				return _maxSpeed;
			}
			set {
				_maxSpeed = value;
			}
		}

		/** Agent will consider other agents this far away when calculating collisions. */
		public float neighbourDist {
			get {
				return _neighbourDist;
			}
			set {
				_neighbourDist = value;
			}
		}

		public float timeHorizon {
			get {
				return _timeHorizon;
			}
			set {
				_timeHorizon = value;
			}
		}

		public float timeHorizonObst {
			get {
				return _timeHorizonObst;
			}
			set {
				_timeHorizonObst = value;
			}
		}

		/** Velocity of the agent after the last simulation step */
		public UnityEngine.Vector3 Velocity {
			get {
				return _velocity;
			}
			set {
				_velocity = value;
			}
		}

		/** Internal use only */
		public bool manualControl {
			get {
				return _manualControl;
			}
			set {
				_manualControl = value;
			}
		}

		public int maxNeighbours {
			get {
				return _maxNeighbours;
			}
			set {
				_maxNeighbours = value;
			}
		}

		public System.Collections.Generic.List<ObstacleVertex> TempBlockers {
			get {
				return TempNeighbours;
			}
		}

		/** Obstacle vertices found by the last CalculateNeighbours (once BufferSwitch has run) */
		public System.Collections.Generic.List<ObstacleVertex> Obstacles {
			get {
				return TempBlockers;
			}
		}

		public UnityEngine.Vector3 CalculatedTargetPoint { get; set; }

		public float CalculatedSpeed { get; set; }

		public UnityEngine.Vector3 WaypointPosition { get; set; }

		public UnityEngine.Vector3 Destination { get; set; }

		public float Delta { get; set; }

		public bool UpdateFromAgent { get; set; }

		public float WaypointSpeed { get; set; }

		public float WantedMovementSpeed { get; set; }

		public float WantedRotationalVelocity { get; set; }

		public float MaxStepHeight { get; set; }

		public int NeighbourCount { get; set; }

		/** Internal use only */
		public void BufferSwitch () {
			// Copies the live settings into the Temp fields that CalculateNeighbours and
			// CalculateVelocity read. Changes made between steps take effect only after the next
			// BufferSwitch, and the Temp values stay zero until the first one.
			TempRadius = radius;
			TempHeight = height;
			TempMaxSpeed = maxSpeed;
			TempNeighbourDist = neighbourDist;
			TempHorizon = timeHorizon;
			TempHorizonObst = timeHorizonObst;
			TempMaxNeighbours = maxNeighbours;
			TempDesired = desiredVelocity;
			TempLocked = Locked;
			// Exposes the velocity applied by the last Update.
			Velocity = CurrentVelocity;
			// Swaps the two obstacle lists instead of copying them. TempBlockers then returns the
			// list filled by the last CalculateNeighbours, and the other list is cleared and
			// refilled on the next call.
			System.Collections.Generic.List<ObstacleVertex> tmp = TempNeighbours;
			TempNeighbours = NewObstacles;
			NewObstacles = tmp;
		}

		/** Internal use only */
		public void Update () {
			CurrentVelocity = NewVelocity;
			// prevPosition keeps the last drawn position, so Interpolate blends from where the
			// agent was shown rather than from the old simulation position.
			prevPosition = _position;
			RVOTargetPoint = SimulationPosition;
			// A velocity of (2,0,0) with a deltaTime of 0.1 moves the agent 0.2 along x.
			RVOTargetPoint += CurrentVelocity*simulator.deltaTime;
			SimulationPosition = RVOTargetPoint;
		}

		/** Internal use only */
		public void Interpolate (float t) {
			// A t of 1 takes the simulation position exactly, so the blend's rounding is avoided.
			// With prev (0,0,0) and simulation (2,0,0), a t of 0.5 gives (1,0,0).
			if (t == 1) {
				_position = SimulationPosition;
			} else {
				_position = prevPosition + (SimulationPosition - prevPosition)*t;
			}
		}

		/** Internal use only */
		public void CalculateNeighbours () {
			NeighbourAgents.Clear();
			NeighbourDists.Clear();
			// The agent query is skipped when maxNeighbours is zero or less. Obstacles are still
			// gathered.
			if (maxNeighbours > 0) {
				// Ranges are compared squared, so the default of 15 becomes 225.
				float sq = TempNeighbourDist*TempNeighbourDist;
				simulator.Quadtree.GetAgentNeighbours(this, sq);
			}
			NewObstacles.Clear();
			obstacleDists.Clear();
			// The obstacle range is the distance the agent can cover within the obstacle time
			// horizon, plus its radius. With the defaults it is 2*2+5 = 9, and 81 once squared.
			float range = TempHorizonObst*TempMaxSpeed + TempRadius;
			
			range *= range;
				
			simulator.Quadtree.GetObstacleNeighbours(this, range);
		}

		/** Internal use only */
		public float det (UnityEngine.Vector3 a, UnityEngine.Vector3 b) {
			// This is the cross product on the XZ plane, with y ignored. A along x and b along z
			// gives 1, and swapping them gives -1.
			return a.x*b.z-a.z*b.x;
		}

		/** Internal use only */
		public float det (UnityEngine.Vector2 a, UnityEngine.Vector2 b) {
			return a.x*b.y-a.y*b.x;
		}
		
		/** Internal use only */
		public void CalculateVelocity () {
			orcaLines.Clear();

			// A locked agent gets zero velocity whatever its desired velocity.
			if (TempLocked) {
				NewVelocity = new UnityEngine.Vector3(0, 0, 0);
				return;
			}

			planes.Clear();

			// Caps the speed and keeps the direction. With a maximum of 2, (3,0,4) becomes
			// (1.2,0,1.6).
			NewVelocity = UnityEngine.Vector3.ClampMagnitude(TempDesired, TempMaxSpeed);
		}
		
		private float Sqr (float f) {
			return f*f;
		}
		
		/** Internal use only */
		public float InsertAgentNeighbour (Agent agent, float rangeSq) {
			return 0;
		}
		
		private static float DistSqPointLineSegment (UnityEngine.Vector3 a, UnityEngine.Vector3 b, UnityEngine.Vector3 c) {
			//Using 2D vectors because 3D vectors doesn't have the Cross method simplified
			return DistSqPointLineSegment(new UnityEngine.Vector2(a.x, a.z), new UnityEngine.Vector2(b.x, b.z), new UnityEngine.Vector2(c.x, c.z));
		}
		
		/// <summary>
		/// With a (0,0), b (4,0) and p (2,3), r is 0.5 and the result is 9.
		/// </summary>
		private static float DistSqPointLineSegment (UnityEngine.Vector2 a, UnityEngine.Vector2 b, UnityEngine.Vector2 p) {
			//Basically project the point onto the line segment by finding the closest point on the infinite line
			//then the line is clamped to the line segment
			//Since we are only interested in the squared distance we do not do a square root
			float r = UnityEngine.Vector2.Dot(p-a, b-a)/(b-a).sqrMagnitude;

			if (r < 0) {
				//Lower than zero means that it is closest to the first point on the line segment
				return (p-a).sqrMagnitude;
			} else if (r > 1) {
				//Greater than one means that it is closest to the second point on the line segment
				return (p-b).sqrMagnitude;
			} else {
				//Put the point on the line, then take distance from the point on the line to p
				return (p-(a + r*(b-a))).sqrMagnitude;
			}
		}

		/** Internal use only */
		public void InsertObstacleNeighbour (ObstacleVertex ob1, float rangeSq) {
		}
		
		private bool LinearProgram1 (System.Collections.Generic.List<Line> lines, int lineNum, float radius, UnityEngine.Vector2 optVelocity, bool directionOpt, ref UnityEngine.Vector2 result) {
			return true;
		}
		
		private int LinearProgram2 (System.Collections.Generic.List<Line> lines, float radius, UnityEngine.Vector2 optVelocity, bool directionOpt, ref UnityEngine.Vector2 result) {
			return 0;
		}
		
		private void LinearProgram3 (System.Collections.Generic.List<Line> lines, int numObstLines, int beginLine, float radius, ref UnityEngine.Vector2 result) {
		}
	}
}
