/*
 * Holds balance data types and per-level character stats. Each CharacterPlayerInfo stat property
 * passes m_level through its Parameter block to a ParameterFloat. That ParameterFloat turns the
 * level into a 0..1 ratio of m_maxLv, reads the ratio on an AnimationCurve, and blends between
 * m_base and m_max. BalanceData.Parameter takes its level range from its owning BalanceData rather
 * than storing one of its own. Nothing is cached, so every property read recomputes from the
 * current level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class BalanceData
{
    [System.Serializable]
    public class Parameter
    {
        private BalanceData m_owner;

        public float m_base;
        public float m_max;
        public AnimationCurve m_levelCurve;
        public bool m_useParentValue = true;
        public float m_scale = 1.0f;
        /// <summary>
        /// Together with m_clampMax, the default covers the whole float range, so no limit applies
        /// until these are set.
        /// </summary>
        public float m_clampMin = float.MinValue;
        public float m_clampMax = float.MaxValue;

        /// <summary>
        /// This is m_scale shown as a percentage: a scale of 1.5 reads as 150, and assigning 80
        /// stores 0.8.
        /// </summary>
        public float Percent
        {
            get
            {
                return m_scale * 100.0f;
            }
            set
            {
                m_scale = value * 0.01f;
            }
        }

        /// <summary>
        /// The level bounds are read from the owning BalanceData; if there is no owner, it logs an
        /// error and falls back to 1.
        /// </summary>
        public int MinLevel
        {
            get
            {
                if (m_owner == null)
                {
                    Debug.LogError(" ERROR !");
                    return 1;
                }
                return m_owner.MinLevel;
            }
        }
        public int MaxLevel
        {
            get
            {
                if (m_owner == null)
                {
                    Debug.LogError(" ERROR !");
                    return 1;
                }
                return m_owner.MaxLevel;
            }
        }
    }
    public string m_name;
    public BalanceData Parent { get; set; }
    public int MinLevel { get; set; }
    public int MaxLevel { get; set; }

    public void SetValue<T>(string name, ref T target)
    {
    }

    public object GetValue(string name)
    {
        return 0;
    }
}

public class DataTableCharacterBlance : MonoBehaviour
{
    public BalanceData[] m_table;
    public List<BalanceData> m_listTable;
    public Hashtable m_hashtable = new Hashtable();
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

    public static BalanceData GetData(string id, int level)
    {
        return null;
    }
}

#region Player
[System.Serializable]
public class CharacterPlayerInfo
{
    [System.Serializable]
    public class ParameterFloat
    {
        public float m_base;
        public float m_max;
        public float m_decimalPow2;
        public AnimationCurve m_levelCurve;

        /// <summary>
        /// Worked example: base 1, max 2, m_decimalPow2 2 (deci 100), level 5 of 10 gives r 0.5; a
        /// curve value of 0.333 gives 1.333, which rounds to 1.33. maxLevel must be positive; with
        /// 0 the ratio is 0/0, which is NaN.
        /// </summary>
        public float GetValue(int level, int maxLevel)
        {
            float deci = Mathf.Pow(10.0f, m_decimalPow2);
            // Clamping keeps the ratio within 0..1, so level 15 out of a maximum of 10 reads the
            // curve's end, just as level 10 does.
            float lv = Mathf.Clamp((float)level, 0.0f, (float)maxLevel);
            float r = lv / maxLevel;
            float value = m_levelCurve.Evaluate(r);
            value = (m_max - m_base) * value + m_base;
            // Rounds to m_decimalPow2 decimal places; a negative power such as -1 makes deci 0.1,
            // which rounds to the nearest ten.
            return Mathf.Round(value * deci) / deci;
        }

        /// <summary>
        /// Uses the same curve mapping as GetValue but ignores m_decimalPow2 and rounds to the
        /// nearest whole number.
        /// </summary>
        public int GetValueInt(int level, int maxLevel)
        {
            float lv = Mathf.Clamp((float)level, 0.0f, (float)maxLevel);
            float r = ((float)lv) / maxLevel;
            float value = m_levelCurve.Evaluate(r);
            return Mathf.RoundToInt((m_max - m_base) * value + m_base);
        }
    }

    [System.Serializable]
    public class Parameter
    {
        /// <summary>
        /// One maximum level is shared by every stat in this block, so all curves reach their end
        /// at the same level.
        /// </summary>
        public int m_maxLv;
        public ParameterFloat m_hp;
        public ParameterFloat m_atk;
        public ParameterFloat m_moveSpeed;
        public ParameterFloat m_turnSpeed;
        public ParameterFloat m_jumpPower;
        public ParameterFloat m_slopeAngle;
        public ParameterFloat m_goldBonus;
        public ParameterFloat m_itemDistance;
        public ParameterFloat m_upgradeCost;
        public string[] m_action;
        /// <summary>
        /// Although several getters are typed float, all of them except GetItemDistance go through
        /// GetValueInt, so their results are whole numbers.
        /// </summary>
        public float GetHP(int currentLV)
        {
            return m_hp.GetValueInt(currentLV, m_maxLv);
        }
        public float GetAtk(int currentLV)
        {
            return m_atk.GetValueInt(currentLV, m_maxLv);
        }
        public float GetMoveSpeed(int currentLV)
        {
            return m_moveSpeed.GetValueInt(currentLV, m_maxLv);
        }
        public float GetTurnSpeed(int currentLV)
        {
            return m_turnSpeed.GetValueInt(currentLV, m_maxLv);
        }
        public float GetJumpPower(int currentLV)
        {
            return m_jumpPower.GetValueInt(currentLV, m_maxLv);
        }
        public float GetSlopeAngle(int currentLV)
        {
            return m_slopeAngle.GetValueInt(currentLV, m_maxLv);
        }
        public int GetGoldBonus(int currentLV)
        {
            return m_goldBonus.GetValueInt(currentLV, m_maxLv);
        }
        /// <summary>
        /// ItemDistance is the only stat left fractional, rounded to m_hp-independent m_decimalPow2
        /// places of its own curve.
        /// </summary>
        public float GetItemDistance(int currentLV)
        {
            return m_itemDistance.GetValue(currentLV, m_maxLv);
        }
        public int GetUpgradeCost(int currentLV)
        {
            return m_upgradeCost.GetValueInt(currentLV, m_maxLv);
        }
    }
    public string m_id;
    public int m_index;
    public string m_nameId;
    public string m_commentId;
    public string m_iconName;
    public GameObject m_prefab;
    public bool m_canBuy;
    public int m_price = 100;
    public bool m_have;
    /// <summary>
    /// This is the level fed into every stat property below; changing it changes HP, Atk and the
    /// others on their next read.
    /// </summary>
    public int m_level;
    public bool m_testControl;
    public KeyCode m_testKey;
    public StateMachine.StateMachine m_worldMapStateMachine;
    public CharacterMapIdle m_mapIdle;
    public Parameter m_parameters;

    /// <summary>
    /// The value is recomputed from m_parameters on every access, so m_parameters must be assigned
    /// before any stat is read.
    /// </summary>
    public float HP
    {
        get
        {
            return m_parameters.GetHP(m_level);
        }
    }
    public float Atk
    {
        get
        {
            return m_parameters.GetAtk(m_level);
        }
    }
    public float MoveSpeed
    {
        get
        {
            return m_parameters.GetMoveSpeed(m_level);
        }
    }
    public float TurnSpeed
    {
        get
        {
            return m_parameters.GetTurnSpeed(m_level);
        }
    }
    public float JumpPower
    {
        get
        {
            return m_parameters.GetJumpPower(m_level);
        }
    }
    public float SlopeAngle
    {
        get
        {
            return m_parameters.GetSlopeAngle(m_level);
        }
    }
    public int GoldBonus
    {
        get
        {
            return m_parameters.GetGoldBonus(m_level);
        }
    }
    public float ItemDistance
    {
        get
        {
            return m_parameters.GetItemDistance(m_level);
        }
    }
    public int UpgradeCost
    {
        get
        {
            return m_parameters.GetUpgradeCost(m_level);
        }
    }
}
#endregion
