/*
 * Checks the app end to end through the Phone host: the start screen, tapping the lantern image to
 * switch the torch, the toast on a device without a torch, the torch state coming back on the next
 * start, and the About page.
 */
using System;
using System.IO;
using Al_Fanoos.Host;
using Xamarin.Essentials;
using Xunit;

namespace Al_Fanoos.Tests
{
    // Each test starts App as stubs/Host joins it, from an empty preferences store, on a phone with
    // a torch, and reads what the phone printed since the last look.
    public class AppTests
    {
        readonly StringWriter output = new StringWriter();

        public AppTests()
        {
            // On Linux, .NET takes LocalApplicationData from XDG_DATA_HOME, so the Preferences
            // stub's file goes to a fresh temporary folder and no test sees another's saved state.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateTempSubdirectory().FullName);
            // The flag is static, so a test that cleared it would otherwise leave later tests
            // without a torch.
            Flashlight.DeviceHasTorch = true;
            // Console output is process-wide, so the stubs' torch and toast lines and the host's
            // prints all land in output.
            Console.SetOut(output);
        }

        string Printed()
        {
            var text = output.ToString();
            output.GetStringBuilder().Clear();
            return text;
        }

        [Fact]
        public void StartShowsTitleAboutLanternOffAndBanner()
        {
            Assert.Equal("[MainPage]\nLantern\nAbout\nimage: fanoos_off_new.png\nad banner: " + AppConstants.BannerId + "\n",
                new Phone().Screen());
        }

        [Fact]
        public void TapsTurnTheTorchOnThenOff()
        {
            var phone = new Phone();
            // Drops the start-up output so the assertion sees only the tap's line.
            Printed();
            phone.Tap("fanoos_IMG");
            Assert.Equal("torch: on\n", Printed());
            Assert.Contains("image: fanoos_on_new.png", phone.Screen());
            phone.Tap("fanoos_IMG");
            Assert.Equal("torch: off\n", Printed());
            Assert.Contains("image: fanoos_off_new.png", phone.Screen());
        }

        [Fact]
        public void WithoutTorchTapShowsToastAndPictureStaysOff()
        {
            Flashlight.DeviceHasTorch = false;
            var phone = new Phone();
            Printed();
            phone.Tap("fanoos_IMG");
            Assert.Equal("toast: Unsupported device\n", Printed());
            Assert.Contains("image: fanoos_off_new.png", phone.Screen());
        }

        [Fact]
        public void NextStartDrivesTheTorchOnAsLeft()
        {
            var phone = new Phone();
            phone.Tap("fanoos_IMG");
            phone.Quit();
            Printed();
            // The second start shares this test's preferences store and must print the torch line
            // by itself, before any tap.
            var next = new Phone();
            Assert.Equal("torch: on\n", Printed());
            Assert.Contains("image: fanoos_on_new.png", next.Screen());
        }

        [Fact]
        public void AboutTapOpensTheAboutPage()
        {
            var phone = new Phone();
            phone.Tap("aboutFRM");
            Assert.IsType<AboutPage>(phone.TopPage);
            Assert.Equal("[AboutPage]\nTap the lantern to turn the torch on or off.\n1.0\nsupport@example.com\n", phone.Screen());
        }
    }
}
