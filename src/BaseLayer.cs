/*
 * Layer base: the virtual OnShow stores its argument in _param and activates the object, and
 * OnHide deactivates it before running the optional callback.
 */
using UnityEngine;

public class BaseLayer : MonoBehaviour
{
    public Enums.LayerId id;
    protected object _param;
    public virtual void OnShow(object obj)
    {
        _param = obj;
        gameObject.SetActive(true);
    }

    public virtual void OnHide(System.Action callback = null)
    {
        gameObject.SetActive(false);

        if (callback != null)
            callback();
    }
}
