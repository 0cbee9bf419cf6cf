// Stand-in for the Beautiful Transitions asset-store package: the tween type enum.
//
// The project's files spell the tween type three ways, and one layout compiles all three:
//  - the namespace `...Transitions.TransitionHelper` (this file) holds `enum TweenType`;
//  - the class `TransitionHelper` in `...Transitions.TransitionSteps` holds a nested static class
//    `TweenType` whose constant `linear` is that enum's value (TransitionHelper.cs).
// 1. `using ...Transitions.TransitionHelper; using ...Transitions.TransitionSteps;` then
//    `TransitionHelper.TweenType.linear`: a using imports types only, so the simple name
//    `TransitionHelper` finds the one imported type of that name, the class; `.TweenType.linear` is
//    its constant. (PanelAutoPlay, PanelDialogAutoPlay, MainMenuSplashScreen)
// 2. `using ...Transitions; using ...Transitions.TransitionSteps;` then the same spelling: the
//    namespace `TransitionHelper` inside `...Transitions` is not imported (usings never import
//    namespaces), so again the class is found. (TownManager)
// 3. `FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionHelper.TweenType.linear`: a
//    qualified name walks namespaces, so it reaches this namespace and the enum's member.
//    (sellario_SplashScreen)
namespace FlipWebApps.BeautifulTransitions.Scripts.Transitions.TransitionHelper
{
	// Only linear tweens exist here.
	public enum TweenType
	{
		linear
	}
}
