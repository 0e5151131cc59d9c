/*
 * Trigger point that, on entry, starts the TieciObs animation on its grandparent and then disables
 * itself so it fires once.
 */
namespace SolbeTro
{
    public class TieciAnimTrrigerPoint : ItemTrrigerPoint
    {
        TieciObs tieciObs;
        public override void TrrigerEnter()
        {
            base.TrrigerEnter();
            // The point deactivates only when the grandparent actually carries a TieciObs.
            if ((tieciObs = transform.parent.parent.GetComponent<TieciObs>()) != null)
            {
                tieciObs.StartTieciAnim();
                gameObject.SetActive(false);
            }

        }


    }
}
