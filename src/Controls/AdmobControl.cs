/*
 * A Xamarin.Forms view that carries one bindable string, AdUnitId, defaulting to empty with
 * one-way binding and exposed through a getter only.
 */
using Xamarin.Forms;

namespace Al_Fanoos.Controls
{
    public class AdmobControl : View
    {
        public string AdUnitId
        {
            get { return (string)GetValue(AdUnitIdProperty); }
        }

        public static readonly BindableProperty AdUnitIdProperty =
            BindableProperty.Create("AdUnitId", typeof(string), typeof(AdmobControl), string.Empty, BindingMode.OneWay);

        public AdmobControl()
        {
        }
    }
}
