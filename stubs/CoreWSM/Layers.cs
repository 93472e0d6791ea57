// Stand-in for the framework CoreWSM: its own layers (language choice, account sign-in) and the account sync.
using System;
using System.Collections.Generic;
using CoreWSM.config;
using CoreWSM.debug;
using CoreWSM.helper;
using CoreWSM.interfaces;
using Xamarin.Forms;

namespace CoreWSM.layer
{
    /// <summary>Lists CoreConfig.Language_Possible; a choice switches the texts and saves Language_Selected.</summary>
    public class layerLanguage_Change : LayerPage
    {
        public layerLanguage_Change()
        {
            CloseWhenBackgroundIsClicked = true;
            var list = new StackLayout();
            foreach (string language in CoreConfig.Language_Possible)
            {
                string chosen = language;
                var button = new Button { Text = new System.Globalization.CultureInfo(language).NativeName };
                button.Clicked += (s, e) => Choose(chosen);
                list.Children.Add(button);
            }
            Content = new Frame { Content = list };
        }

        void Choose(string Language)
        {
            DependencyService.Get<IPage_Manager>().Lang_Changed_Before();
            CoreRun.Save("Language_Selected", Language);
            Translator.Instance.Invalidate();
            CoreViewmodel.CoreLayerNavigation_Instance.Close(this);
        }
    }

    /// <summary>Sign-in stand-in: a user name and a password; shows the user and a logout when signed in.</summary>
    public class layerUser_Login_Form : LayerPage
    {
        public layerUser_Login_Form()
        {
            CloseWhenBackgroundIsClicked = true;
            var form = new StackLayout();
            if (CoreRun.Get<int>("User_ID") > 0)
            {
                var logout = new Button { Text = Translator.Instance["Logout"] };
                logout.Clicked += (s, e) => { CoreUserSync.Logout(); CoreViewmodel.CoreLayerNavigation_Instance.Close(this); };
                form.Children.Add(new Label { Text = CoreRun.Get<string>("User_Login") });
                form.Children.Add(logout);
            }
            else
            {
                var name = new Entry { Placeholder = Translator.Instance["User_Name"] };
                var password = new Entry { Placeholder = Translator.Instance["Password"], IsPassword = true };
                var login = new Button { Text = Translator.Instance["Nav_User_Login"] };
                login.Clicked += (s, e) =>
                {
                    if (CoreUserSync.Login(name.Text, password.Text)) CoreViewmodel.CoreLayerNavigation_Instance.Close(this);
                    else CoreAlert.Dialog(Translator.Instance["Error_Login"]);
                };
                form.Children.Add(name);
                form.Children.Add(password);
                form.Children.Add(login);
            }
            Content = new Frame { Content = form };
        }
    }
}
