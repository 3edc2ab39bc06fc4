/*
 * Registers factories with ServiceContainer for the Android main-platform, asset and in-app
 * purchase services, so Startup must run before code resolves those interfaces.
 */
using fitness_core;
using Android.OS;

namespace fitness_android
{
	public static class ADServiceRegistrar
	{
		public static void Startup()
		{
			ServiceContainer.Register<IMainPlatformService> (() => { return new ADMainPlatformService(); });
			ServiceContainer.Register<IAssetService>(() => { return new FitnessAssetService(
				"http://fitness-assets.example/4mM", Util.GetStorageDir ());});
			
			ServiceContainer.Register<IAPService>(() => { return new ADIAPService(); });
		}
	}
}
