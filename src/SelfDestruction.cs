/*
 * Drives the self-destruct bomb. Initialize puts the bomb effect, the bomb, the base and the hit
 * object back to their start poses. BombHide swaps the bomb for its effect, sets every pooled cube
 * moving, kills the player and starts lifting toHitObj. Update turns the effect around the
 * player's cube while shooting and gogo are both set. It also lifts toHitObj by a growing step
 * until the object reaches a local height of 20.
 */
using UnityEngine;

public class SelfDestruction : MonoSingleton<SelfDestruction>
{
	[Header("自毁特效")]
    public GameObject bomb;
	[Header("炸弹")]
	public GameObject bombObj;
    [Header("底座1")]
    public GameObject dizuo;
	[Header("底座2")]
    [Header("撞击的物体")]
    public Transform toHitObj;

    bool toHitObjBool;

    float riseStep;

    private Vector3 v3 = new Vector3(0f, -1.62f, 0f); 

    private Vector3 vy = new Vector3(0, 1f, 0f);
    private Vector3 v4 = new Vector3(0f, -1.67f,-4.7f);
    public void Initialize()
	{
        bomb.transform.localPosition = v4;
        bomb.transform.localRotation = Quaternion.Euler(-90, 0, 0);
        bomb.SetActive(false);
        bombObj.SetActive(true);

        dizuo.SetActive(true);

        toHitObjBool = false; 
        toHitObj.localPosition = v3;

        riseStep = 0f;
    }
    public void BombHide()
    {
        toHitObjBool = true;
        bomb.SetActive(true);
        bombObj.SetActive(false);
        dizuo.SetActive(false);
        for (int i = 0; i < CubePool._instance.cubeItemList.Count; i++)
        {
            CubePool._instance.cubeItemList[i].boolMove = true;
        }
        // Calling Die here runs the full player death sequence, including the result or retry
        // choice, as part of the bomb going off.
        PlayerTrigger.Instance.Die();
    }

	void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Player.Instance != null)
        {
            // Only at a time scale of exactly 1 does the effect turn; a time scale of 0 or any
            // other value holds it still.
            if (Time.timeScale == 1)
            {
                if (Player.Instance.shooting && Player.Instance.gogo )
                {
                    // Turns 5 degrees per second about the cube's up axis, independent of frame
                    // rate.
                    bomb.transform.RotateAround(Player.Instance.cube.position, Player.Instance.cube.up, 5 * Time.deltaTime);
                }
            }
        }
        

        if (toHitObjBool)
        {
            // Physics.gravity is global, so this affects every rigidbody in the scene, and it is
            // set again on each rising frame.
            Physics.gravity = new Vector3(0f, -19.8f, 0f);
            // The step grows by 0.1 on every frame, so the rise speeds up. After n frames the
            // object has moved 0.05·n·(n+1) units, for example 5.5 units after 10 frames.
            riseStep += 0.1f;
            toHitObj.Translate(vy * riseStep, Space.World);
            if (toHitObj.localPosition.y>=20 )
            {
                toHitObjBool = false;
                riseStep = 0f;
			}
        }
        
    }
}
