/*
 * Dialog with no behaviour of its own beyond BaseDlg's show and hide.
 */
using UnityEngine;

public class ExitDlg : BaseDlg
{
}
