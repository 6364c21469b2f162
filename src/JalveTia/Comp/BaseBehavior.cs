namespace JalveTia.Comp
{
    /// <summary>
    /// 基础组件类
    /// Brings the component through the init stages in order and hands each frame to OnUpdate.
    /// </summary>
    public abstract class BaseBehavior : AbstractBehavior
    {
        /// <summary>
        /// The stage reached so far. Not serialized, so a clone starts from the beginning.
        /// </summary>
        [System.NonSerialized]
        private InitState m_initState = InitState.NothingInited;

        protected BaseBehavior() : base()
        {
        }

        /// <summary>
        /// Awake reaches FirstInited, so pools and managers are set up before any Start.
        /// </summary>
        protected override void Awake()
        {
            DoInit(InitState.FirstInited);
        }

        /// <summary>
        /// Start reaches SecondInited.
        /// </summary>
        protected override void Start()
        {
            DoInit(InitState.SecondInited);
        }

        protected override void Update()
        {
            OnUpdate();
        }

        /// <summary>
        /// 初始化到指定阶段
        /// Runs each stage up to the given one once and in order; stages already reached are skipped.
        /// </summary>
        public void DoInit(InitState state)
        {
            // The stage is marked before its method runs, so a nested DoInit does not run it again.
            if (m_initState < InitState.FirstInited && state >= InitState.FirstInited)
            {
                m_initState = InitState.FirstInited;
                OnInitFirst();
            }
            if (m_initState < InitState.SecondInited && state >= InitState.SecondInited)
            {
                m_initState = InitState.SecondInited;
                OnInitSecond();
            }
        }

        /// <summary>
        /// 初始化第一次阶段方法，让子类实现初始化
        /// </summary>
        protected abstract void OnInitFirst();

        /// <summary>
        /// 初始化第二次阶段方法，让子类实现初始化
        /// </summary>
        protected abstract void OnInitSecond();

        /// <summary>
        /// 每帧更新
        /// </summary>
        protected abstract void OnUpdate();
    }
}
