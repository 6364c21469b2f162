/*
 * Dialog base: OnShow keeps its argument in _param for subclasses and activates the object; OnHide
 * deactivates it.
 */
using UnityEngine;

public class BaseDlg : MonoBehaviour
{
    public Enums.DlgId id;

    protected object _param;
    public void OnShow(object obj)
    {
        _param = obj;

        gameObject.SetActive(true);
    }

    public void OnHide()
    {
        gameObject.SetActive(false);
    }
}
