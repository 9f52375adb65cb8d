/*
 * Holds one hit's outcome, with one record for each side.
 */
using UnityEngine;

namespace BattleSystem
{
    public class DamageResult
    {
        public DamageResultValue m_attacker = new DamageResultValue();
        public DamageResultValue m_defender = new DamageResultValue();
    }
}
