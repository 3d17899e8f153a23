/*
 * Holds march and missile tuning values behind a single, lazily created instance. The constructor
 * fills in defaults, and Init overwrites them from the Lua table cfg_dataconfig, using its
 * marchconfig and missileconfig sections and keys K1 upward. Anything read before Init runs gets
 * the defaults. The march army and entity read heights, collider size, the launch window, counts,
 * intervals and the feature switches from here.
 */
using System;
using Syvelio.Common;
using LuaInterface;

namespace Syvelio.World.March{
	public class MarchConfig
	{
		/// <summary>
		/// Created on first access; every later access returns the same object.
		/// </summary>
		public static MarchConfig Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new MarchConfig();
				}
				return instance;
			}
		}
		private static MarchConfig instance = null;

		private MarchConfig()
		{
			TrackRoadHeight = 22f;
			ArmyHeight = 30f;
			BoxColliderSize = 20f;
			MarchTurnAroundDelayTime = 2f;

			LaunchInterval = 3.0f;
			LaunchCount = 4;
			LaunchTimeMin = 1.0f;
			LaunchTimeMax = 5.0f;
			MissileSpeed = 30;//单位使离米/秒
			StartPosRandom = 0.5f;
			EndPosRandom = 0.5f;
			BoomTime = 1f;

			EnableStrikeBack = true;
			StrikeBackMissileSpeed = 30;//单位使离米 / 秒
			StrikeBackStartPosRandom = 0.2f;
			StrikeBackEndPosDistance = 15f;

			// Both feature switches default to on and stay on until Init reads K5 and K6.
			EnableTurnAround = true;
		}

		public float TrackRoadHeight { get; private set; }
		public float ArmyHeight { get; private set; }
		public float BoxColliderSize { get; private set; }
		public float MarchTurnAroundDelayTime { get; private set; }
	
		public float LaunchInterval { get; private set; }
		public int LaunchCount { get; private set; }
		public float LaunchTimeMin { get; private set; }
		public float LaunchTimeMax { get; private set; }
		public float MissileSpeed { get; private set; }
		public float StartPosRandom { get; private set; }
		public float EndPosRandom { get; private set; }
		public float BoomTime { get; private set; }

		public bool EnableStrikeBack { get; private set; }
		public float StrikeBackMissileSpeed { get; private set; }
		public float StrikeBackStartPosRandom { get; private set; }
		public float StrikeBackEndPosDistance { get; private set; }

		public bool EnableTurnAround{ get; private set; }

		/// <summary>
		/// Must run after the Lua side has loaded cfg_dataconfig; every value is replaced by its
		/// table entry.
		/// </summary>
		public void Init()
		{
			var gameTable = TSingleton<LuaManager>.Instance.GetTable("cfg_dataconfig");

			var marchConfigTable = gameTable["marchconfig"] as LuaTable;
			TrackRoadHeight = Convert.ToSingle(marchConfigTable["K1"]);
			ArmyHeight = Convert.ToSingle(marchConfigTable["K2"]);
			BoxColliderSize = Convert.ToSingle(marchConfigTable["K3"]);
			MarchTurnAroundDelayTime = Convert.ToSingle(marchConfigTable["K4"]);
			// A switch is on only when its value is exactly 1; any other number turns it off.
			// Marches AND these switches into their own strike-back and turnaround flags, so
			// turning one off here disables that feature for every march processed afterwards.
			EnableStrikeBack = Convert.ToInt32(marchConfigTable["K5"]) == 1;
			EnableTurnAround = Convert.ToInt32(marchConfigTable["K6"]) == 1;
			// Each section is disposed once its values are copied, and the outer table is disposed
			// last.
			marchConfigTable.Dispose();

			var missileConfigTable = gameTable["missileconfig"] as LuaTable;
			LaunchInterval = Convert.ToSingle(missileConfigTable["K1"]);
			// LaunchCount is the number of missiles per volley, and LaunchInterval is the
			// real-time gap between volleys.
			LaunchCount = Convert.ToInt32(missileConfigTable["K2"]);
			LaunchTimeMin = Convert.ToSingle(missileConfigTable["K3"]);
			LaunchTimeMax = Convert.ToSingle(missileConfigTable["K4"]);
			MissileSpeed = Convert.ToSingle(missileConfigTable["K5"]);
			StartPosRandom = Convert.ToSingle(missileConfigTable["K6"]);
			EndPosRandom = Convert.ToSingle(missileConfigTable["K7"]);
			BoomTime = Convert.ToSingle(missileConfigTable["K8"]);
			StrikeBackMissileSpeed = Convert.ToSingle(missileConfigTable["K9"]);
			StrikeBackStartPosRandom = Convert.ToSingle(missileConfigTable["K10"]);
			StrikeBackEndPosDistance = Convert.ToSingle(missileConfigTable["K11"]);
			missileConfigTable.Dispose();

			gameTable.Dispose();
		}
	}
}
