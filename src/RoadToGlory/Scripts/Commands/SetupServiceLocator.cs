/*
 * Fills the static ViewServiceLocator with seven service instances resolved from the injection
 * binder, each keyed by its interface type. Code that reads the locator instead of being injected
 * then gets the instances the binder returned at this point.
 */
using Alsanor.RoadToGlory.Assets;
using Alsanor.RoadToGlory.Audio;
using Alsanor.RoadToGlory.Localization;
using Alsanor.RoadToGlory.Persistance;
using Alsanor.RoadToGlory.UI;
using Alsanor.RoadToGlory.UI.Util;
using Alsanor.RoadToGlory.Util;

namespace Alsanor.RoadToGlory.Commands
{
	public class SetupServiceLocator : strange.extensions.command.impl.Command
	{
		[Inject]
		public strange.extensions.injector.api.IInjectionBinder InjectionBinder { get; set; }

		public override void Execute ()
		{
			// Clearing first drops any earlier registrations, so only the instances resolved in
			// this run stay in the locator.
			ViewServiceLocator.Clear();
			ViewServiceLocator.Register<ILocalizationService>(InjectionBinder.GetInstance<ILocalizationService>());
			ViewServiceLocator.Register<IAssetsCache>(InjectionBinder.GetInstance<IAssetsCache>());
			ViewServiceLocator.Register<IAssetNameHelper>(InjectionBinder.GetInstance<IAssetNameHelper>());
			ViewServiceLocator.Register<ILocalizationHelper>(InjectionBinder.GetInstance<ILocalizationHelper>());
            ViewServiceLocator.Register<ICachedTextOutlineHelper>(InjectionBinder.GetInstance<ICachedTextOutlineHelper>());
			ViewServiceLocator.Register<IBigNumbersUtil>(InjectionBinder.GetInstance<IBigNumbersUtil>());
			ViewServiceLocator.Register<IAssetPool>(InjectionBinder.GetInstance<IAssetPool>());
		}
	}
}
