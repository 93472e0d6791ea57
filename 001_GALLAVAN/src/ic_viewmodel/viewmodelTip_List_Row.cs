/*
 * A display row for a tip: an icon name, shown only when it is not blank, and a translation key
 * whose text is looked up from CoreWSM's Translator on every read of Tip_Text.
 */
using System.Runtime.CompilerServices;
using CoreWSM;
using static CoreWSM.helper.Translator;

namespace GALLAVAN.ic_viewmodel
{
    public class viewmodelTip_List_Row
    {
        //--------------------- Tip_Icon --------------------------
        public string Tip_Icon { get; set; }
        public bool Tip_Icon_Visible { get { 
                if (!string.IsNullOrWhiteSpace(this.Tip_Icon)) {
                    return true;
                }
                return false;
            } }
        //--------------------- Tip_Lang --------------------------
        public string Tip_Lang { get; set; }
        public string Tip_Text {get {return CoreWSM.helper.Translator.Instance[this.Tip_Lang]; } }


        public viewmodelTip_List_Row(string Tip_Icon_In, string Tip_Lang_In) {
            this.Tip_Icon = Tip_Icon_In;
            this.Tip_Lang = Tip_Lang_In;
        }
        
    }
}
