using System;
using System.Collections.Generic;
using JalveTia.Comp;
using UnityEngine;

namespace JalveTia.Pool
{
    /// <summary>
    /// 组件对象池
    /// Keeps one unit list per unit type. Idle units wait inactive under m_idle, units at work sit
    /// under m_work.
    /// </summary>
    public class Pool_Comp : BaseBehavior
    {
        /// <summary>
        /// 空闲单元的父节点 (inactive)
        /// </summary>
        public Transform m_idle;

        /// <summary>
        /// 工作单元的父节点
        /// </summary>
        public Transform m_work;

        private Dictionary<Type, Pool_UnitList_Comp> m_lists = new Dictionary<Type, Pool_UnitList_Comp>();

        protected override void OnInitFirst()
        {
            // Holders that are already set are kept.
            if (m_idle == null)
            {
                m_idle = CompUtil.Create(transform, "idle");
            }
            if (m_work == null)
            {
                m_work = CompUtil.Create(transform, "work");
            }
            m_idle.gameObject.SetActive(false);
        }

        protected override void OnInitSecond()
        {
        }

        protected override void OnUpdate()
        {
        }

        /// <summary>
        /// 获取T类型的单元列表, made on first use.
        /// </summary>
        public Pool_UnitList_Comp getList<T>() where T : Pooled_BehaviorUnit
        {
            Pool_UnitList_Comp list = null;
            if (!m_lists.TryGetValue(typeof(T), out list))
            {
                list = new Pool_UnitList_Comp();
                list.setPool(this);
                m_lists.Add(typeof(T), list);
            }
            return list;
        }

        /// <summary>
        /// 取出一个T类型的单元
        /// </summary>
        public T takeUnit<T>() where T : Pooled_BehaviorUnit
        {
            return getList<T>().takeUnit<T>();
        }

        /// <summary>
        /// Moves a unit to m_work and shows it, or hides it under m_idle, after its state.
        /// </summary>
        public void OnUnitChangePool(Pooled_BehaviorUnit unit)
        {
            if (unit.state().InPool == Pool_Type.Work)
            {
                unit.transform.SetParent(m_work);
                unit.gameObject.SetActive(true);
            }
            else
            {
                unit.transform.SetParent(m_idle);
                unit.gameObject.SetActive(false);
            }
        }
    }
}
