/*
 * Specializes the generic unit list for component-based pooled units. New units are cloned from a
 * GameObject template when one is set, or built on an empty object otherwise. Each pool change of
 * a unit is forwarded to the Pool_Comp given through setPool.
 */
using System;
using UnityEngine;

namespace JalveTia.Pool
{
    public class Pool_UnitList_Comp : Pool_UnitList<Pooled_BehaviorUnit>
    {
        protected Pool_Comp m_pool;

        public Pool_UnitList_Comp()
        {

        }

        public void setPool(Pool_Comp pool)
        {
            m_pool = pool;
        }

        protected override Pooled_BehaviorUnit createNewUnit<UT>()
        {
            GameObject obj = null;
            if (m_template != null && m_template is GameObject)
            {
                obj = UnityEngine.Object.Instantiate(m_template as GameObject);
            }
            else
            {
                obj = new GameObject();
                obj.name = typeof(UT).Name;
            }
            // Instantiate names a clone "<template>(Clone)", so a template called Tip yields
            // Tip(Clone)_ followed by m_createdNum; this count keeps objects built from one
            // template apart.
            obj.name = obj.name + "_" + m_createdNum;
            // A template that already carries UT is reused as it is; AddComponent runs only when
            // that component is missing.
            UT unit = obj.GetComponent<UT>();
            if (unit == null)
            {
                unit = obj.AddComponent<UT>();
            }
            unit.DoInit(JalveTia.Comp.InitState.SecondInited);
            return unit;
        }

        protected override void OnUnitChangePool(Pooled_BehaviorUnit unit)
        {
            // Until setPool has been called, the notification is dropped.
            if (m_pool != null)
            {
                m_pool.OnUnitChangePool(unit);
            }
        }

    }
}
