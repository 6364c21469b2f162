using UnityEngine;
using JalveTia.Pool;

#region aaa
public class test2 : MonoBehaviour
{

    public float CurrentVelocity;

    private float lifeTime;
    public Transform Target;

    public string title;

    [SerializeField] [Tooltip("最大转弯速度") ]private float MaximumRotationSpeed = 120;

    [SerializeField] [Tooltip("加速度") ] private float AcceleratedVeocity = 12.8f;
    [SerializeField] [Tooltip("最高速度") ]private float MaximumVelocity = 30;
    [SerializeField] [Tooltip("生命周期") ]private float MaximumLifeTime = 5;
    [SerializeField]  [Tooltip("上升期时间") ]private float AccelerationPeriod = 0.5f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        float deltaTime = Time.deltaTime;
        lifeTime += deltaTime;
        // Fly straight up while still inside AccelerationPeriod, and also whenever there is no
        // Target, so a missile with no target keeps climbing.
        Vector3 forward = lifeTime < AccelerationPeriod || Target == null ? Vector3.up : (Target.position - transform.position).normalized; // 计算出目标方向
        float angle = Vector3.Angle(transform.forward, forward); // 获得两个向量的夹角
        // Turn rate scales with the fraction of top speed reached. Example: a 60° gap at speed 15
        // of 30 gives 60 / (120 × 0.5) = 1 second to turn, so a slow missile turns slowly.
        float needTime = angle / (MaximumRotationSpeed * (CurrentVelocity / MaximumVelocity)); // 根据当前的速度计算出来旋转需要的时间
        // Near-zero turn time means the heading already matches, so snap to it instead of dividing
        // the frame time by a tiny number.
        if (needTime < 0.001f)
        {
            transform.forward = forward;
        }
        else
        {
            // deltaTime / needTime is the share of the remaining turn done this frame, and values
            // above 1 finish the turn.
            transform.forward = Vector3.Slerp(transform.forward, forward, deltaTime / needTime).normalized; // 朝向顺滑的转到目标方向
        }

        // 速度
        if (CurrentVelocity < MaximumVelocity)
        {
            // The speed check comes before adding, so speed can pass MaximumVelocity by up to one
            // frame's increment.
            CurrentVelocity += deltaTime * AcceleratedVeocity;
        }

        // 最终 导弹新的位置坐标 = 朝向 * 速度 * 时间 + 本身的坐标
        transform.position += transform.forward * CurrentVelocity * deltaTime;


    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer==LayerId.Player)
        {
            Debug.LogError("击中一次...");
        }
    }
}
#endregion







public class test3 :  MonoBehaviour
{


    // Use this for initialization
    void Start() {}

    // Update is called once per frame
    void Update()
    {
        // Each held key moves 10 units per second along local axes, and held keys add together, so
        // W with D moves diagonally.
        if (Input.GetKey(KeyCode.W))
        {
            transform.Translate(Vector3.up * Time.deltaTime * 10);
        }
        if (Input.GetKey(KeyCode.S))
        {
            transform.Translate(Vector3.down * Time.deltaTime * 10);
        }
        if (Input.GetKey(KeyCode.A))
        {
            transform.Translate(Vector3.left * Time.deltaTime * 10);
        }
        if (Input.GetKey(KeyCode.D))
        {
            transform.Translate(Vector3.right * Time.deltaTime * 10);
        }
    }

}
