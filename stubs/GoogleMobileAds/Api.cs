// Stand-in for the two types of the mobile ads SDK that the ad client interfaces in src/ name.
// Types only: nothing in the game calls a member of them.
namespace GoogleMobileAds.Api {
	public class AdSize {
	}

	public class AdRequest {
	}
}
