using System.IO;
using BoxingTimerNew.Droid;
using Stubs;
using Xamarin.Forms;
using Xamarin.InAppBilling;
using Xunit;

namespace BoxingTimerNew.Tests
{
    /// <summary>
    /// What no user can reach from the device: the store's answer and a direct call. These tests
    /// start MainActivity on the device stand-in in the test's own process, one after another
    /// (one class), each on its own private folder.
    /// </summary>
    public class InProcessTests
    {
        private static Phone Launch()
        {
            var phone = new Phone(Device.NewFolder(), TextWriter.Null, virtualClock: true);
            phone.Launch<MainActivity>();
            return phone;
        }

        [Fact]
        public void RemoveAdsBoughtTurnsAdsOffOnConnectAndThroughTheActivityResult()
        {
            var phone = Launch();
            DependencyService.Get<IInAppBilling>().Pay(Const.Common.RemoveAdvProductId);
            phone.Pump();
            Assert.False(Application.Current.Properties.ContainsKey("IsNoAdv"));

            InAppBillingServiceConnection.PaidProductsForTests.Add(Const.Common.RemoveAdvProductId);
            DependencyService.Get<IInAppBilling>().Pay(Const.Common.RemoveAdvProductId);
            phone.Pump();
            Assert.Equal(true, Application.Current.Properties["IsNoAdv"]);

            Launch();
            Assert.Equal(true, Application.Current.Properties["IsNoAdv"]);
            InAppBillingServiceConnection.PaidProductsForTests.Clear();
        }

        [Fact]
        public void AddNewTimerAlertsTheLimitWithFiftyTimers()
        {
            var phone = Launch();
            while (App.Database.Table<Timer>().Count() < 50)
                App.Database.Insert(new Timer { Title = $"T{App.Database.Table<Timer>().Count()}", RoundTime = "03:00", RestTime = "01:00", PreparationTime = "00:20", RoundCount = 12 });

            ((MainPage)Application.Current.MainPage).TimerHelper.AddNewTimer();
            phone.Pump();
            Assert.Contains("!! Сообщение: Количество таймеров не может быть более 50 — yes/no: Ок", phone.Screen);
            Assert.Equal(50, App.Database.Table<Timer>().Count());
        }
    }
}
