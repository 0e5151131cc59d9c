/*
 * Configures a gift-pack window each time it is enabled, with every setting read from the
 * PayControlJsonData singleton. It sets the tip's colour and delayed appearance, the close
 * button's sprite and delayed appearance, and the size and interactability of all buy buttons. Two
 * coroutines, started by name, hide an element at once and show it again after a configured delay.
 */
using CustomET;
using DG.Tweening;
using SolbeTro;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GiftPackMono : MonoBehaviour
{
    public static string[] closeBtnImgPaths = new string[] { "GiftPack/btnClose03", "GameOver/btnClose02", "Public/btnClose" };
    /// <summary>
    /// This array is indexed by the chargingCueFuzziness value, so that value must be 0 to 3.
    /// </summary>
    private Color[] tipColor = new Color[] { "00000000".ToColor(), "AEB3CEFF".ToColor(), "818BBBFF".ToColor(), "6B80E0FF".ToColor() };

    public Text tip;
	public Image closeBtnImg;
	public RectTransform closeBtn;
	public UnityEngine.UI.Button[] buyButtons;

    public void OnEnable()
    {
        int fuzziness = Singleton<PayControlJsonData>.Instance.GetString("chargingCueFuzziness").ToInt();
        tip.color = tipColor[fuzziness];

        int lag = Singleton<PayControlJsonData>.Instance.GetInt("chargingCueLag");
        // Config delays are in milliseconds; for example, 1500 becomes a 1.5 second wait.
        float waitTime = lag / 1000f;
        this.StartCoroutine("SetTipActive", waitTime);

        // The config value is 1-based, so 1 to 3 select the three paths; for example, 1 selects
        // closeBtnImgPaths[0].
        closeBtnImg.sprite = ImageLoad.Instance.NewSprite(closeBtnImgPaths[Singleton<PayControlJsonData>.Instance.GetInt("closeButtrnFuzziness") - 1]);
        closeBtnImg.SetNativeSize();
        // Under a parent named GiftPack9 the close button is neither hidden nor delayed, so it
        // keeps its current active state.
        if (transform.parent.name != "GiftPack9")
        {
            int showLag = Singleton<PayControlJsonData>.Instance.GetInt("closeButtrnLagShow");
            float showWaitTime = showLag / 1000f;
            this.StartCoroutine("SetCloseBtnActive", showWaitTime);
        }

        SetBuyButton(true);
    }

    IEnumerator SetTipActive(float waitTime)
    {
        tip.gameObject.SetActive(false);
        yield return new WaitForSeconds(waitTime);
        tip.gameObject.SetActive(true);
    }

    IEnumerator SetCloseBtnActive(float waitTime)
    {
        closeBtn.gameObject.SetActive(false);
        yield return new WaitForSeconds(waitTime);
        closeBtn.gameObject.SetActive(true);
    }

    public void SetBuyButton(bool isInterable)
    {
        foreach (var button in buyButtons) 
        {
            button.interactable = isInterable;
            button.GetComponent<RectTransform>().sizeDelta = new Vector2(Singleton<PayControlJsonData>.Instance.GetInt("buttonClickAreaLength"), Singleton<PayControlJsonData>.Instance.GetInt("buttonClickAreaWidth"));
        }
    }
}
