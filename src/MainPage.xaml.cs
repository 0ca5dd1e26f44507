/*
 * Drives the device flashlight from one page. Tapping the lamp image toggles the light and swaps
 * between the on and off pictures, and tapping the about frame opens the about page modally. The
 * on/off state is held in IsFlashOn and saved under the "current_state" preference. It is read in
 * the constructor and OnAppearing and written in OnDisappearing. The constructor applies the
 * stored state to the hardware through UpdateState, and ToggleState flips it on each tap,
 * reporting flashlight errors as a toast where toasts are supported.
 */
using System;
using Xamarin.Forms;
using Xamarin.Essentials;
using Plugin.Toast;

namespace Al_Fanoos
{
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Records whether the light was last switched on successfully; it stays false until a
        /// stored value or a successful TurnOnAsync changes it.
        /// </summary>
        private bool IsFlashOn;

        public MainPage()
        {
            // Without a stored key the field keeps its default of false, so the page starts with
            // the light off.
            if (Preferences.ContainsKey("current_state"))
            {
                IsFlashOn = Preferences.Get("current_state", false);
            }
            // Must run before the gesture setup and UpdateState, which use fanoos_IMG and
            // aboutFRM, the elements the XAML load creates.
            InitializeComponent();

            var TapToggle = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };
            TapToggle.Tapped += TapGestureRecognizer_Tapped;
            fanoos_IMG.GestureRecognizers.Add(TapToggle);

            var TapAbout = new TapGestureRecognizer
            {
                NumberOfTapsRequired = 1
            };
            TapAbout.Tapped += About_tap_Tapped;
            aboutFRM.GestureRecognizers.Add(TapAbout);

            // Pushes the restored state to the hardware, so a stored true turns the light on at
            // start; IsFlashOn itself is not changed here.
            UpdateState();
        }

        private void About_tap_Tapped(object sender, EventArgs e)
        {
            Navigation.PushModalAsync(new AboutPage());
        }

        /// <summary>
        /// Does nothing where the toast plugin is unsupported, so the error messages below then go
        /// unseen.
        /// </summary>
        public void ShowMessage(string msg)
        {
            if (CrossToastPopUp.IsSupported)
            {
                CrossToastPopUp.Current.ShowToastMessage(msg);
            }
        }

        protected override void OnDisappearing()
        {
            // Saving here lets the next constructor or OnAppearing restore the same state.
            Preferences.Set("current_state", IsFlashOn);
            base.OnDisappearing();
        }

        protected override void OnAppearing()
        {
            // Only the image is refreshed here, not the hardware, and with no stored key the image
            // keeps whatever was set earlier.
            if (Preferences.ContainsKey("current_state"))
            {
                IsFlashOn = Preferences.Get("current_state", false);

                if (IsFlashOn)
                {
                    fanoos_IMG.Source = ImageSource.FromFile("fanoos_on_new.png");
                }
                else
                {
                    fanoos_IMG.Source = ImageSource.FromFile("fanoos_off_new.png");
                }
                base.OnAppearing();
            }
        }

        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            ToggleState();
        }

        /// <summary>
        /// IsFlashOn and the image change only after the await succeeds, so a failed switch leaves
        /// both as they were and the next tap tries the same direction again.
        /// </summary>
        private async void ToggleState()
        {
            if (!IsFlashOn)
            {
                try
                {
                    await Flashlight.TurnOnAsync();
                    fanoos_IMG.Source = ImageSource.FromFile("fanoos_on_new.png");
                    IsFlashOn = true;
                }
                catch (FeatureNotSupportedException fnsEx)
                {
                    ShowMessage("Unsupported device");
                }
                catch (PermissionException pEx)
                {
                    ShowMessage(" Access denied to flashlight");
                }
                catch (Exception ex)
                {
                    ShowMessage("Unable to turn on flashlight");
                }
            }
            else
            {
                try
                {
                    await Flashlight.TurnOffAsync();
                    fanoos_IMG.Source = ImageSource.FromFile("fanoos_off_new.png");
                    IsFlashOn = false;
                }
                catch (FeatureNotSupportedException fnsEx)
                {
                    ShowMessage("Unsupported device");
                }
                catch (PermissionException pEx)
                {
                    ShowMessage(" Access denied to flashlight");
                }
                catch (Exception ex)
                {
                    ShowMessage("Unable to turn off flashlight");
                }
            }
        }

        /// <summary>
        /// Unlike ToggleState, it sets the hardware and image to match IsFlashOn without flipping
        /// it, and a failure leaves IsFlashOn at its stored value.
        /// </summary>
        private async void UpdateState()
        {
            if (!IsFlashOn)
            {
                try
                {
                    await Flashlight.TurnOffAsync();
                    fanoos_IMG.Source = ImageSource.FromFile("fanoos_off_new.png");
                }
                catch (FeatureNotSupportedException fnsEx)
                {
                    ShowMessage("Unsupported device");
                }
                catch (PermissionException pEx)
                {
                    ShowMessage(" Access denied to flashlight");
                }
                catch (Exception ex)
                {
                    ShowMessage("Unable to turn off flashlight");
                }
            }
            else
            {
                try
                {
                    await Flashlight.TurnOnAsync();
                    fanoos_IMG.Source = ImageSource.FromFile("fanoos_on_new.png");
                }
                catch (FeatureNotSupportedException fnsEx)
                {
                    ShowMessage("Unsupported device");
                }
                catch (PermissionException pEx)
                {
                    ShowMessage(" Access denied to flashlight");
                }
                catch (Exception ex)
                {
                    ShowMessage("Unable to turn on flashlight");
                }
            }
        }
    }
}
