/*
 * Base for pooled components: each unit owns its own Pool_UnitState and a link to the list it
 * belongs to, and restore() hands the unit back to that list.
 */
using JalveTia.Comp;

namespace JalveTia.Pool
{
    public abstract class Pooled_BehaviorUnit : BaseBehavior, Pool_Unit
    {
        private Pool_UnitList<Pooled_BehaviorUnit> m_parentList;

        protected Pool_UnitState m_unitState = new Pool_UnitState();

        protected Pooled_BehaviorUnit()
        {

        }

        public virtual Pool_UnitState state()
        {
            return m_unitState;
        }

        public virtual void setParentList(object parentList)
        {
            // The as-cast leaves m_parentList null for any other kind of object, and restore()
            // then does nothing.
            m_parentList = parentList as Pool_UnitList<Pooled_BehaviorUnit>;
        }

        public virtual void restore()
        {
            if (m_parentList != null)
            {
                m_parentList.restoreUnit(this);
            }
        }

    }
}
