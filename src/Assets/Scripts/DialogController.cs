/*
 * Builds a dialog from the Prefabs/Dialog resource and fills in its message and its two button
 * labels. ClickButton then destroys the dialog and passes the chosen index, 0 or 1, to the
 * callback that ShowDialog stored.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DialogController : MonoBehaviour
{
    public Text messageText;
    public Text button0Text;
    public Text button1Text;
    private Action<int> callBack;

    //显示对话框：内容和两个按钮的文字，点击按钮后回调按钮序号
    public static void ShowDialog(string message, string button0, string button1, Action<int> callBack)
    {
        DialogController dialog = Instantiate(Resources.Load("Prefabs/Dialog") as GameObject).GetComponent<DialogController>();
        dialog.messageText.text = message;
        dialog.button0Text.text = button0;
        dialog.button1Text.text = button1;
        dialog.callBack = callBack;
    }

    //点击按钮：关闭对话框，回调按钮序号
    public void ClickButton(int index)
    {
        Destroy(gameObject);
        callBack(index);
    }
}
