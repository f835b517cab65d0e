using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;

namespace Calculator.Properties
{
  [DebuggerNonUserCode]
  [CompilerGenerated]
  [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
  internal class Resources
  {
    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;

    internal Resources()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static ResourceManager ResourceManager
    {
      get
      {
        if (object.ReferenceEquals(Calculator.Properties.Resources.resourceMan, null))
          Calculator.Properties.Resources.resourceMan = new ResourceManager("Calculator.Properties.Resources", typeof (Calculator.Properties.Resources).Assembly);
        return Calculator.Properties.Resources.resourceMan;
      }
    }

    [EditorBrowsable(EditorBrowsableState.Advanced)]
    internal static CultureInfo Culture
    {
      get
      {
        return Calculator.Properties.Resources.resourceCulture;
      }
      set
      {
        Calculator.Properties.Resources.resourceCulture = value;
      }
    }

    internal static string AgreementMessage
    {
      get
      {
        return Calculator.Properties.Resources.ResourceManager.GetString("AgreementMessage", Calculator.Properties.Resources.resourceCulture);
      }
    }

    internal static Bitmap computer1
    {
      get
      {
        return (Bitmap) Calculator.Properties.Resources.ResourceManager.GetObject("computer1", Calculator.Properties.Resources.resourceCulture);
      }
    }

    internal static Bitmap computer2
    {
      get
      {
        return (Bitmap) Calculator.Properties.Resources.ResourceManager.GetObject("computer2", Calculator.Properties.Resources.resourceCulture);
      }
    }

    internal static Bitmap corridor
    {
      get
      {
        return (Bitmap) Calculator.Properties.Resources.ResourceManager.GetObject("corridor", Calculator.Properties.Resources.resourceCulture);
      }
    }

    internal static string ErrorInput
    {
      get
      {
        return Calculator.Properties.Resources.ResourceManager.GetString("ErrorInput", Calculator.Properties.Resources.resourceCulture);
      }
    }

    internal static string FrameSizes
    {
      get
      {
        return Calculator.Properties.Resources.ResourceManager.GetString("FrameSizes", Calculator.Properties.Resources.resourceCulture);
      }
    }

    internal static Bitmap house
    {
      get
      {
        return (Bitmap) Calculator.Properties.Resources.ResourceManager.GetObject("house", Calculator.Properties.Resources.resourceCulture);
      }
    }

    internal static string NoClickSolve
    {
      get
      {
        return Calculator.Properties.Resources.ResourceManager.GetString("NoClickSolve", Calculator.Properties.Resources.resourceCulture);
      }
    }

    internal static string NoGroupsForSolve
    {
      get
      {
        return Calculator.Properties.Resources.ResourceManager.GetString("NoGroupsForSolve", Calculator.Properties.Resources.resourceCulture);
      }
    }

    internal static string NoResultAfterSolveForMore
    {
      get
      {
        return Calculator.Properties.Resources.ResourceManager.GetString("NoResultAfterSolveForMore", Calculator.Properties.Resources.resourceCulture);
      }
    }

    internal static string NoResultAfterSolveForOne
    {
      get
      {
        return Calculator.Properties.Resources.ResourceManager.GetString("NoResultAfterSolveForOne", Calculator.Properties.Resources.resourceCulture);
      }
    }

    internal static Bitmap production
    {
      get
      {
        return (Bitmap) Calculator.Properties.Resources.ResourceManager.GetObject("production", Calculator.Properties.Resources.resourceCulture);
      }
    }

    internal static string QuestDelAllGroup
    {
      get
      {
        return Calculator.Properties.Resources.ResourceManager.GetString("QuestDelAllGroup", Calculator.Properties.Resources.resourceCulture);
      }
    }

    internal static string QuestDelOneGroup
    {
      get
      {
        return Calculator.Properties.Resources.ResourceManager.GetString("QuestDelOneGroup", Calculator.Properties.Resources.resourceCulture);
      }
    }

    internal static Bitmap street
    {
      get
      {
        return (Bitmap) Calculator.Properties.Resources.ResourceManager.GetObject("street", Calculator.Properties.Resources.resourceCulture);
      }
    }
  }
}
