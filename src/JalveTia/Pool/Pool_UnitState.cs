/*
 * Holds the Pool_Type marker that a pooled unit exposes through state().
 */
namespace JalveTia.Pool
{
    public class Pool_UnitState
    {

        public Pool_UnitState()
        {

        }

        /// <summary>
        ///  标记状态
        /// </summary>
        public Pool_Type InPool
        {
            get;
            set;
        }
    }
}
