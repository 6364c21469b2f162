/*
 * Declares an idle-or-working state enum and the interface that pooled units implement.
 */
using UnityEngine;
namespace JalveTia.Pool
{
    public enum Pool_Type
    {
        Idle,//空闲
        Work//工作中
    }

    public interface Pool_Unit
    {
        Pool_UnitState state();//获得池的状态
        /// <summary>
        /// Takes object, so any parent container type fits.
        /// </summary>
        void setParentList(object parentList);//设置父列表的信息
        void restore();//恢复
    }
}
