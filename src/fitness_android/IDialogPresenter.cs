/*
 * Shows a loading dialog with given text and hides it again.
 */
namespace fitness_android
{
	public interface IDialogPresenter
	{
		void ShowLoadingDialog(string loadingText);
		void HideLoadingDialog();
	}
}
