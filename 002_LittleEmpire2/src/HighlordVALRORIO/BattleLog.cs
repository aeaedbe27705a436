/*
 * Writes a plain-text trace of one battle to a file by subscribing to the battle's start, finish
 * and warrior-added events. The file opens on the battle start or on the first added warrior,
 * whichever comes first. Each added warrior gets a WarriorLog that writes its hits, state changes
 * and actions to that same shared writer. On finish the writer is closed and every WarriorLog is
 * unhooked, so a later battle on the same object reopens the file and overwrites it.
 */
using System.IO;
using System.Collections.Generic;
using VALRORIO;

namespace HighlordVALRORIO
{

	public class BattleLog
	{
        private StreamWriter m_writer;
        private string m_path;

		BattleManager m_battle;
		/// <summary>
		/// One entry per warrior added since the last finish; DetachWarriors clears the list.
		/// </summary>
		List<WarriorLog> m_logs = new List<WarriorLog>();

		public BattleLog(string path, BattleManager battle)
		{
            m_path = path;
			m_battle = battle;
            m_writer = null;
			
			battle.OnStart += OnStart;
			battle.OnFinish += OnFinish;
			battle.OnAddWarrior += OnAddWarrior;

		}

		void OnStart()
		{
            if (m_writer == null)
            {
                m_writer = new StreamWriter(m_path);
            }
		}
		
		void OnAddWarrior(VALRORIO.Warrior warrior)
		{
            if (m_writer == null)
            {
                m_writer = new StreamWriter(m_path);
            }
			bool isLeft = warrior.Army == m_battle.leftArmy;
			m_logs.Add(new WarriorLog(warrior, isLeft, m_writer));
		}
		
		/// <summary>
		/// Assumes the writer is open. A finish with no start or added warrior before it would
		/// throw on the null writer.
		/// </summary>
		void OnFinish()
		{
			m_writer.WriteLine("finished!");
			m_writer.Close();
            m_writer = null;
			DetachWarriors();
		}

		void DetachWarriors()
		{
			foreach (WarriorLog log in m_logs)
			{
				log.Detach();
			}
			m_logs.Clear();
		}

		/// <summary>
		/// Unhooks only the battle events. Any WarriorLog entries still attached stay subscribed
		/// until a finish runs DetachWarriors.
		/// </summary>
		public void Detach()
		{
			m_battle.OnStart -= OnStart;
			m_battle.OnFinish -= OnFinish;
			m_battle.OnAddWarrior -= OnAddWarrior;
		}
	}

	/// <summary>
	/// Shares the writer BattleLog opened and never closes it itself.
	/// </summary>
	class WarriorLog
	{
		Warrior warrior;
		bool isLeft;
		StreamWriter writer;
		public WarriorLog(Warrior warrior, bool isLeft, StreamWriter writer)
		{
			this.warrior = warrior;
			this.isLeft = isLeft;
			this.writer = writer;

			warrior.OnDetailedDeltaHp += OnDetailedDeltaHp;
			warrior.OnStateChanged += OnStateChanged;
			warrior.OnStartAction += OnStarAction;
		}
		public void OnDetailedDeltaHp(Warrior source, int spellType, float deltaHp, DamageType damageType)
		{
			// Type 0 entries are logged without a source warrior, so source is not read here.
			if (spellType == 0)
			{
				string log = "Frame=" + warrior.BattleManager.Frame 
					+ " spellType=0, target warrior={0}, pos=({4},{5}), target army={1}, damage={2:0.0}, damageType={3}";
				log = string.Format(log, warrior.Info, isLeft ? "left" : "right",
				                    deltaHp, damageType.ToString(), warrior.CurrX, warrior.CurrY);
				writer.WriteLine(log);
			}
			else
			{
				// Works out the source side from the target's side: the same army means the same
				// side, otherwise the opposite one. No lookup in the battle's armies is needed.
				bool isSrcLeft = (source.Army == warrior.Army) ? isLeft : !isLeft;
				// Frame xxx(帧数) spellType xxx(法术类型) warrior xxx(谁) damage xxx(受到了多少伤害（回血为负数）)
				string log = "Frame=" + warrior.BattleManager.Frame 
					+ " spellType={0},target warrior={1}, pos=({7},{8}), target army={2},source warrior={3},pos=({9},{10}),source army={4},damage={5:0.0}, damageType={6}";
				log = string.Format(log, spellType, warrior.Info, isLeft ? "left" : "right"
				                    , source.Info, isSrcLeft ? "left" : "right", deltaHp, damageType.ToString(), 
				                    warrior.CurrX, warrior.CurrY, source.CurrX, source.CurrY);
				writer.WriteLine(log);
			}
		}
		public void OnStateChanged(Warrior.State newState, Warrior.State oldState)
		{
			string log = "Frame=" + warrior.BattleManager.Frame + " warrior=" + warrior.Info 
				+ "pos=({0},{1})  army=" + (isLeft ? "left" : "right")
				+ " newState=" + newState.ToString() + ",oldState=" + oldState.ToString();
			// The name and side are joined into the text before formatting, so only {0} and {1}
			// remain for the coordinates.
			log = string.Format(log , warrior.CurrX , warrior.CurrY);
			writer.WriteLine(log);
		}
		public void OnStarAction(VALRORIO.Actions.WarAction action)
		{
			string preLog = "Frame={0} warrior={1} pos=({2},{3}), army={4}, WarAction={5} ";
			string log = string.Format(preLog, warrior.BattleManager.Frame, warrior.Info, warrior.CurrX, warrior.CurrY, 
			                           isLeft ? "left" : "right", action.GetType().ToString());
			// Only the action's first target is added. With no target, the line ends after the
			// action type name.
			if (action.Target != null)
			{
				bool isTargetLeft = (action.Target.Army == warrior.Army) ? isLeft : !isLeft;
				string suffix = " first target={0}, pos=({1},{2}), army={3}";
				suffix = string.Format(suffix, action.Target.Info, action.Target.CurrX, action.Target.CurrY, isTargetLeft ? "left" : "right");
				log += suffix;
			}
			writer.WriteLine(log);
		}
		public void Detach()
		{
			warrior.OnDetailedDeltaHp -= OnDetailedDeltaHp;
			warrior.OnStartAction -= OnStarAction;
			warrior.OnStateChanged -= OnStateChanged;

		}
	}
}
