/*
 * Both methods have empty bodies, so calling either does nothing.
 */
namespace GALLAVAN.ic_class
{
    class Screenshot_Maker
    {
        public static async void Do()
        {
        }
        public static void Fake_Stats()
        {
        }
    }
}
