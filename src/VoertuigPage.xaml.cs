/*
 * Code-behind that gives the page a view model built from the navigation service, reloads its
 * Voertuigen on each appearance, and passes double-tapped grid rows to the view model's detail
 * view.
 */
using System;
using DormeNia.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace DormeNia.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class VoertuigPage : ContentPage
	{
		private VoertuigViewModel vm;
		private INavigation nav;
		public VoertuigPage()
		{
		}

		public VoertuigPage(INavigation nav)
		{
			InitializeComponent();

			BindingContext = new VoertuigViewModel(nav);
			vm = BindingContext as VoertuigViewModel;
			this.nav = nav;
		}

		protected async override void OnAppearing()
		{
			base.OnAppearing();
			// Runs on every appearance, so returning to the page reloads the data.
			await vm.GetVoertuigen().ConfigureAwait(false);
		}

		private void Grid_Double_Tap(object sender, DevExpress.XamarinForms.DataGrid.DataGridGestureEventArgs e)
		{
			if (e.Item != null)
			{
				// The cast throws unless the grid's rows are VoertuigInput objects.
				vm.ShowDetailView((Models.Input.VoertuigInput)e.Item);
			}
		}
	}
}
