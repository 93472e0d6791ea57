// Stand-in for Forms9Patch (not served): a Label with Lines and AutoFit (shrink the font to fit the width).
using Xamarin.Forms;

namespace Forms9Patch
{
    public enum AutoFit { None, Width, Lines }

    public class Label : Xamarin.Forms.Label
    {
        public static readonly BindableProperty LinesProperty = BindableProperty.Create(nameof(Lines), typeof(int), typeof(Label), 0,
            propertyChanged: (b, o, n) => ((Label)b).MaxLines = (int)n == 0 ? -1 : (int)n);
        public static readonly BindableProperty AutoFitProperty = BindableProperty.Create(nameof(AutoFit), typeof(AutoFit), typeof(Label), AutoFit.None);

        public int Lines { get => (int)GetValue(LinesProperty); set => SetValue(LinesProperty, value); }
        public AutoFit AutoFit { get => (AutoFit)GetValue(AutoFitProperty); set => SetValue(AutoFitProperty, value); }
    }
}
