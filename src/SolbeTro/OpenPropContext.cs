/*
 * Context for the pre-game prop screen. Constructing it registers it in ContextMgr and shows the
 * prop panel. On each show it asks OpenPropModel to refill the items and marks isShown. InToGame
 * runs the game-entry handling and loads the run scene.
 */
using Slash.Unity.DataBind.Core.Data;

namespace SolbeTro
{
    public class OpenPropContext : Context
    {
        public bool isShown = false;
        private readonly Collection<OpenPropItemContext> itemList = new Collection<OpenPropItemContext>();

        public OpenPropContext()
            : base()
        {
            ContextMgr.Instance.OpenProp = this;
            UIControllerMono.Instance.OpenPropMono.Show(null);
        }

        public override void OnShow()
        {
            base.OnShow();
            OpenPropModel.Instance.GetContext();
            isShown = true;
        }

        public Collection<OpenPropItemContext> Items
        {
            get { return this.itemList; }
        }

        public void InToGame()
        {
            IntoGameUtil.DealWithIntoGame();
            LoadSceneManager.LoadScene(LoadingType.type_runScene, string.Empty);
        }
    }
}
