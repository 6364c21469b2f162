using UnityEngine;

namespace JalveTia.Comp
{
    /// <summary>
    /// 基础抽象组件类
    /// </summary>
    public abstract class AbstractBehavior : MonoBehaviour
    {

        protected AbstractBehavior() : base()
        {
        }

        /// <summary>
        /// Virtual Unity messages. Subclasses override them and Unity still calls them.
        /// </summary>
        virtual protected void Awake()
        {
        }

        /// <summary>
        /// Start is called on the frame when a script is enabled just before any of the Update methods is called the first time.
        /// </summary>
        virtual protected void Start()
        {
        }

        /// <summary>
        /// Update is called every frame, if the MonoBehaviour is enabled.
        /// </summary>
        virtual protected void Update()
        {
        }
    }
}
