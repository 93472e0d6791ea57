/*
 * Refreshes resource ID values through the Android runtime when the nested Color class is first
 * used, and keeps other code from creating instances of it.
 */
#pragma warning disable 1591

namespace GALLAVAN.Droid
{
  public partial class Resource
  {
    public partial class Color
    {
      /// <summary>
      /// Runs at most once, before any static member of Color is first reached.
      /// </summary>
      static Color()
      {
#pragma warning disable CA1422 // This call site is reachable on all platforms. 'ResourceIdManager.UpdateIdValues()' is unsupported on: 'android' 21.0 and later
        Android.Runtime.ResourceIdManager.UpdateIdValues();
#pragma warning restore CA1422 // This call site is reachable on all platforms. 'ResourceIdManager.UpdateIdValues()' is unsupported on: 'android' 21.0 and later
      }
      
      private Color()
      {
      }
    }
  }
}

#pragma warning restore 1591
