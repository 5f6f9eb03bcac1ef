/*
 * Singleton MonoBehaviour kept across scene loads by DontDestroyOnLoad, which receives ad-result
 * codes as strings and routes each to a panel fetched from UIManage. Awake stores the instance, so
 * a later instance replaces the stored one. Code 1002 and unknown codes do nothing, and each cast
 * throws if the named panel is of another type.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICommunicator : MonoBehaviour
{
    private static UICommunicator mInstance = null;
    public static UICommunicator Instance
    {
        get
        {
            return mInstance;
        }
    }

    private void Awake()
    {
        mInstance = this;
        DontDestroyOnLoad(gameObject);
    }
    public void ADCallBack(string str)
    {
        switch (str)
        {
            case "1000":
                ((GamePanel)UIManage.Instance.GetPanel("GamePanel")).AdvFireRate();
                break;
            case "1001":
                ((GamePanel)UIManage.Instance.GetPanel("GamePanel")).AdvAutoCompound();
                break;
            case "1002":
                break;
            case "1003":
                ((GetMoneyPanel)UIManage.Instance.GetPanel("GetMoneyPanel")).AdvCallBack();
                break;
            case "1004":
                ((OffLinePanel)UIManage.Instance.GetPanel("OffLinePanel")).AdvCallBack();
                break;
            // Codes 1005 and 1006 complete CareerPanel's rank-down and double-reward buttons,
            // which request them through SystemCaller.ShowAdvCallBack.
            case "1005":
                ((CareerPanel)UIManage.Instance.GetPanel("CareerPanel")).AdvDownLevel();
                break;
            case "1006":
                ((CareerPanel)UIManage.Instance.GetPanel("CareerPanel")).AdvUpgradeAward();
                break;
            case "1007":
                UIManage.Instance.GetPanel("AdvBGPanel").Show();
                break;
            case "1008":
                UIManage.Instance.GetPanel("AdvBGPanel").Hide();
                break;
        }
    }
}
