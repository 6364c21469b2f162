/*
 * Plays a celebration when this object enters a trigger tagged SuccessCaidaiBox. The paired
 * entries of obj1 and obj2 switch on one pair every 0.05 seconds, each with a sound. Start hides
 * them all.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SuccessCaidai : MonoSingleton<SuccessCaidai>
{
    public List<GameObject> obj1;
    public List<GameObject> obj2;

    // Start is called before the first frame update
    void Start()
    {

        HideCaidai();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public IEnumerator ShowCaidai()
    {
        // obj2 is indexed with obj1's count, so obj2 needs at least as many entries as obj1.
        for (int i = 0; i < obj1.Count; i++)
        {
            SoundManager.Instance.Play(Enums.SoundId.SuccessCaidai);
            obj1[i].SetActive(true);
            obj2[i].SetActive(true);
            yield return new WaitForSeconds(0.05f);
        }
        
    }

    public void HideCaidai()
    {
        for (int i = 0; i < obj1.Count; i++)
        {
            obj1[i].SetActive(false);
            obj2[i].SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "SuccessCaidaiBox")
        {
            StartCoroutine(ShowCaidai());
        }
    }

}
