/*
 * Dialog with no behaviour of its own beyond BaseDlg's show and hide.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoticeDlg : BaseDlg
{

   
}
