/*
 * Tracks timed modifiers on a warrior, with one Effect per ability type holding every
 * StatusDuration applied to that type; its value is the sum of their values. Add and Remove also
 * raise or clear each entry's flags on the warrior. Update counts durations down, drops expired
 * entries and recomputes the sum. Entries are nulled during iteration and compacted afterwards, so
 * indexes do not shift inside a loop.
 */
using VALRORIO.Configs;
using VALRORIO.Utils;

namespace VALRORIO
{
    /// <summary>
    /// One applied instance of a modifier: its source ID, its contribution to the total, the time
    /// left and the flags it sets on the warrior.
    /// </summary>
    public class StatusDuration
    {
        internal int ID;
        internal float value;
        internal float duration;
        internal int[] flags;

        public StatusDuration(int id, float value, float duration, int[] flags)
        {
            this.ID = id;
            this.value = value;
            this.duration = duration;
            this.flags = flags;
        }

        //外部访问只读
        public int ExtID { get { return this.ID; } }

        //外部访问只读
        public float ExtValue { get { return this.value; } }

        //返回值表示状态是否结束
        public bool Update(float deltaTime)
        {
            // A duration of -1 (Effect.ForeverTime) never expires, and any other value at or below
            // 0 is never counted down either; such entries stay until Remove or Clear. Example:
            // duration 0.5 with deltaTime 0.2 ends on the third call, at about -0.1.
            if (duration != -1 && duration > 0)
            {
                duration -= deltaTime;
                return duration <= 0;
            }

            return false;

        }
    }

    //同一属性只存在一个Effect类，管理同一属性上多个StausDuration
    public class Effect
    {
        public const float ForeverTime = -1;

        internal readonly AbilityType type;
        internal float value;
        internal CompactArray<StatusDuration> statusList = new CompactArray<StatusDuration>();
        public Effect(AbilityType type) { this.type = type; }

        //外部访问只读
        public AbilityType ExtType { get { return type; } }
        public float ExtValue { get { return this.value; } }
        public CompactArray<StatusDuration> ExtStatusList { get { return statusList; } }

        //当前状态是否为人身伤害
        public bool IsHarm
        {
            get
            {
                // Stat types count as harmful only when their summed value is negative. Poison,
                // stone and faint are always harmful, and every other type never is.
                switch (this.type)
                {
                    case AbilityType.hp:
                    case AbilityType.physicalArmor:
                    case AbilityType.magicArmor:
                    case AbilityType.attack:
                    case AbilityType.ap:
                    case AbilityType.realPhysical:
                    case AbilityType.realMagic:
                    case AbilityType.critical:
                    case AbilityType.miss:
                    case AbilityType.shoot:
                    case AbilityType.tenacity:
                    case AbilityType.coolDownScale:
                    case AbilityType.moveSpeedScale:
                    case AbilityType.violenceScale:
                        {
                            return this.value < 0;
                        }
                    case AbilityType.poison:
                    case AbilityType.stone:
                    case AbilityType.faint:
                        {
                            return true;
                        }

                    default:
                        return false;
                }
            }
        }

        public bool Update(Warrior caster, float deltaTime)
        {
            Warrior caster1 = caster;
            bool hasRemoved = false;
            // Expired entries are nulled rather than removed, so the indexes handed to the
            // delegate stay valid. Compaction and the total recompute run once, after the loop.
            statusList.Foreach(delegate(StatusDuration status, int index)
            {
                //返回true表示状态已经结束
                if (status.Update(deltaTime))
                {
                    caster1.RemoveFlags(status.flags);
                    statusList.SetNull(index);
                    hasRemoved = true;
                }

            });
            if (hasRemoved)
            {
                statusList.Compact();
                UpdateTotalValue();
            }

            // True when no status remains, which tells the caller this Effect is empty.
            return statusList.IsEmpty;
        }

        public void Add(Warrior caster, int id, float value, float duration, int[] flags)
        {
            // Flags are raised before the entry is stored. The total is then recomputed from all
            // entries rather than incremented.
            caster.AddFlags(flags);
            statusList.Add(new StatusDuration(id, value, duration, flags));
            UpdateTotalValue();
        }

        public void Remove(Warrior caster, int id, bool onlyOne)
        {
            int targetID = id;
            Warrior caster1 = caster;
            bool hasRemoved = false;
            // With onlyOne, the loop stops after the first entry with this ID. Otherwise every
            // entry with the ID is removed and has its flags cleared.
            statusList.ForeachBreak(delegate(StatusDuration status, int index)
            {
                if (status.ID == targetID)
                {
                    caster1.RemoveFlags(status.flags);
                    statusList.SetNull(index);
                    hasRemoved = true;

                    if (onlyOne)
                    {
                        return true;
                    }
                }

                return false;
            });

            if (hasRemoved)
            {
                statusList.Compact();
                UpdateTotalValue();
            }
        }

        public void Clear()
        {
            // Clear takes no warrior, so flags raised by Add stay on the warrior; Update and
            // Remove do clear them.
            value = 0F;
            statusList.Clear();
        }

        private void UpdateTotalValue()
        {
            value = 0F;
            // Sums every entry's value; an empty list gives 0.
            statusList.Foreach(delegate(StatusDuration status)
                { value += status.value; });
        }
    }
}
