using System.Collections.Generic;

namespace JalveTia.Pool
{
    /// <summary>
    /// 单元列表
    /// Hands out idle units, makes new ones when none is idle, and takes them back.
    /// </summary>
    public abstract class Pool_UnitList<T> where T : Pool_Unit
    {
        /// <summary>
        /// 模板 (a GameObject for component units)
        /// </summary>
        protected object m_template;

        /// <summary>
        /// How many units this list has made.
        /// </summary>
        protected int m_createdNum = 0;

        /// <summary>
        /// Units waiting to be handed out.
        /// </summary>
        private List<T> m_idleList = new List<T>();

        protected Pool_UnitList()
        {

        }

        /// <summary>
        /// 设置模板
        /// </summary>
        public void setTemplate(object template)
        {
            m_template = template;
        }

        /// <summary>
        /// 取出一个单元: an idle one, else a new one.
        /// </summary>
        public UT takeUnit<UT>() where UT : T
        {
            T unit;
            if (m_idleList.Count > 0)
            {
                unit = m_idleList[0];
                m_idleList.RemoveAt(0);
            }
            else
            {
                // The new unit is named with the count before it, so the first one ends in "_0".
                unit = createNewUnit<UT>();
                m_createdNum++;
                unit.setParentList(this);
            }
            unit.state().InPool = Pool_Type.Work;
            OnUnitChangePool(unit);
            return (UT)unit;
        }

        /// <summary>
        /// 回收一个单元
        /// A unit that is already idle is left alone, so a restore from its own OnDisable stops here.
        /// </summary>
        public void restoreUnit(T unit)
        {
            if (unit == null || unit.state().InPool == Pool_Type.Idle)
            {
                return;
            }
            // Marked idle before it moves, so anything the move triggers sees it as idle.
            unit.state().InPool = Pool_Type.Idle;
            m_idleList.Add(unit);
            OnUnitChangePool(unit);
        }

        /// <summary>
        /// 创建新单元
        /// </summary>
        protected abstract T createNewUnit<UT>() where UT : T;

        /// <summary>
        /// Called when a unit goes to work or comes back.
        /// </summary>
        protected virtual void OnUnitChangePool(T unit)
        {
        }
    }
}
