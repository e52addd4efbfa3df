using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace ICSharpCode.TextEditor
{
  static class EditorPlatform
  {
    internal static readonly bool IsMonoUnix = Type.GetType("Mono.Runtime") != null && (Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX);
  }
  public static class ScreenScale
  {
    public static double scale = -1D;
    
    public static void FirstCalcScale(Form form)
    {
      using (Graphics graphics = form.CreateGraphics())
        ScreenScale.scale = (double) graphics.DpiX / 96.0;
    }

    public static double Calc()
    {
      // On Windows the load throws if PresentationFramework is missing, rather than returning
      // null.
      Type type = EditorPlatform.IsMonoUnix ? (Type) null : Type.GetType("System.Windows.SystemParameters, PresentationFramework, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35", true);
      if (type != null)
        RuntimeHelpers.RunClassConstructor(type.TypeHandle);
      // A cached scale, set by FirstCalcScale or an earlier call, wins over the system lookup; -1
      // marks it unset.
      if (ScreenScale.scale > 0.0)
        return ScreenScale.scale;
      if (EditorPlatform.IsMonoUnix)
      {
        // Not cached, so later calls still pick up a value from FirstCalcScale.
        return 1.5;
      }
      else
      {
        // DpiX is read as a boxed int; the unboxing cast must be (int) before widening, or it
        // throws. Example: 144 / 96 gives 1.5.
        ScreenScale.scale = (double) (int) type.GetProperty("DpiX", BindingFlags.Static | BindingFlags.NonPublic).GetValue((object) null, (object[]) null) / 96.0;
        return ScreenScale.scale;
      }
    }
  }
}
