// Stand-in for the in-app purchase window and billing service: nothing can be bought here, so it
// never turns premium on. It keeps what it was told so that a run can read it; see README.md.
public class BuyPremium
{
    public static readonly BuyPremium Instance = new BuyPremium();

    public bool windowShown;
    public bool billingOpen = true;

    public void BuyWindowShow(bool show) { windowShown = show; }

    public void ExitIab() { billingOpen = false; }
}
