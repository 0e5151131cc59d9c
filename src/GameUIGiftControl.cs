/*
 * Opens a gift pack popup by id. With pauseGame set, it pauses the game and has the popup's finish
 * callback resume it.
 */
using UnityEngine;
using DG.Tweening;
using SolbeTro;
using CustomET;
using UnityEngine.UI;

public class GameUIGiftControl : MonoBehaviour
{
    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    public void Show(int giftId, bool pauseGame = false)
    {
        GiftPackContext context = MonoSingletonBase<PopWinManager>.Instance.ShowGiftPack(giftId);

        if (pauseGame)
        {
            GameController.Instance.PauseGame(true);

            context.finishCallBack = () =>
            {
                GameController.Instance.ResumeGame();
            };
        }
    }
}
