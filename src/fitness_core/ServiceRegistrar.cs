/*
 * Points the REST client at a saved custom server, if any, then registers factories for the core
 * services and view models. Nothing is built here: each object is created on its first Resolve, so
 * the order of registration does not matter. Startup must run before anything resolves these
 * types.
 */
using System;

namespace fitness_core
{
	/// <summary>
	/// Registers the core services and view models; the platform registrar adds its own after.
	/// </summary>
	public static class ServiceRegistrar
	{
		public static void Startup()
		{
			// A custom server saved from the developer panel is the active one from the start.
			if (!string.IsNullOrEmpty (GlobalSettings.SharedSettings.CustomURL))
			{
				FitnessRestClient.sActiveServerURL = GlobalSettings.SharedSettings.CustomURL;
			}
			// Only factories are stored here. View model constructors resolve these services, so
			// each service is built when the first view model that needs it is.
			ServiceContainer.Register<ILoginService> (() => new FitnessLoginService ());
			ServiceContainer.Register<IUserService> (() => new FitnessUserService ());
			ServiceContainer.Register<IWorkoutService> (() => new FitnessWorkoutService ());
			ServiceContainer.Register<IGoalsService> (() => new FitnessGoalsService ());
			ServiceContainer.Register<IVersionService> (() => new FitnessVersionService ());
			ServiceContainer.Register<IDeveloperService> (() => new FitnessDeveloperService ());

			ServiceContainer.Register<MainViewModel> (() => new MainViewModel ());
			ServiceContainer.Register<LoginViewModel> (() => new LoginViewModel ());
			ServiceContainer.Register<HomeTabViewModel> (() => new HomeTabViewModel ());
			// Its constructor also resolves IAssetService, which is not registered here. That type
			// must be registered before the workout tab is first resolved, or Resolve throws.
			ServiceContainer.Register<WorkoutTabViewModel> (() => new WorkoutTabViewModel ());
			ServiceContainer.Register<GoalsViewModel> (() => new GoalsViewModel ());
			// This view model builds its AmazonService itself rather than resolving it from the
			// container.
			ServiceContainer.Register<NutritionTabViewModel> (() => new NutritionTabViewModel ());
			ServiceContainer.Register<WaterTabViewModel> (() => new WaterTabViewModel ());
			ServiceContainer.Register<SettingsViewModel> (() => new SettingsViewModel ());
			ServiceContainer.Register<IAPViewModel> (() => new IAPViewModel ());
			ServiceContainer.Register<PromoCodeViewModel> (() => new PromoCodeViewModel ());
			ServiceContainer.Register<DeveloperViewModel> (() => new DeveloperViewModel ());
			ServiceContainer.Register<LegalDisclaimerViewModel> (() => new LegalDisclaimerViewModel ());
			ServiceContainer.Register<SettingsInterviewViewModel> (() => new SettingsInterviewViewModel ());
			ServiceContainer.Register<BodyInterviewViewModel> (() => new BodyInterviewViewModel ());
			ServiceContainer.Register<HealthInterviewViewModel> (() => new HealthInterviewViewModel ());
			ServiceContainer.Register<EquipmentInterviewViewModel> (() => new EquipmentInterviewViewModel ());
			ServiceContainer.Register<FitnessLevelInterviewViewModel> (() => new FitnessLevelInterviewViewModel ());
		}
	}
}
