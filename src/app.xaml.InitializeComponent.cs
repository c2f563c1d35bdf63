using System.CodeDom.Compiler;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Lines
{
    public partial class App
    {
#pragma warning disable 0260, 0618

        [GeneratedCode("Xamarin.Forms.Build.Tasks.XamlG", "0.0.0.0")]
        private void InitializeComponent()
        {
            Extensions.LoadFromXaml(this, typeof (App));
        }

#pragma warning restore 0260, 0618

    }
}
