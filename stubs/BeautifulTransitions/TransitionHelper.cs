// Stand-in for the Beautiful Transitions asset-store package: TransitionHelper, whose nested TweenType.linear names the tween type enum's value (layout explained in TweenType.cs).
namespace FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionSteps
{
	public class TransitionHelper
	{
		public static class TweenType
		{
			public const global::FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionHelper.TweenType linear =
				global::FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionHelper.TweenType.linear;
		}
	}
}
