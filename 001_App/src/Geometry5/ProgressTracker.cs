/*
 * Drives an optional progress window for long loops. The window is started either explicitly with
 * a title and count, or from a method's metadata and arguments. Update calls forward to the window
 * and remember a cancellation, which stays in effect until Reset; Stop closes the window but keeps
 * the cancelled flag.
 */
using System;
using System.Linq;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.DirectContext3D;
using Autodesk.Revit.DB.ExternalService;
using Autodesk.Revit.UI.Events;
using System.Collections.Generic;
using System.IO;

namespace Geometry5
{
  public class ProgressTracker
  {
    private App.ViewModels.ProgressWindow progressWindow; // can show prgress bar of a loop
    private const string DefaultCaption = "{currentValue} of {totalCount} elements processed";
    private bool cancelled  =  false;
    internal ProgressTracker()
    {
    }
    internal void StartProgressFor(System.Reflection.MethodInfo  method, object[]  arguments)
    {
      // Runs only for methods flagged by HasSecondaryMarker; the parameter named by GetMethodLink
      // supplies the loop count.
      if(!RevitHelpers.RevitExtensions2.HasSecondaryMarker(method))
        return;
      int num = -1;
      string  text = RevitHelpers.RevitExtensions2.GetMethodLink(method);
      if (text != null)
      {
        List<System.Reflection.ParameterInfo>  source = method.GetParameters().ToList<System.Reflection.ParameterInfo>();
        foreach (System.Reflection.ParameterInfo  current in source)
        {
          if (current.Name == text)
          {
            // Arguments are matched by position, so they must follow the method's parameter order.
            object  obj = arguments[source.IndexOf(current)];
            // A sequence gives its item count and an int is used as is; a List<Element> of 3 gives
            // 3. Covariance excludes value-type collections such as List<int>, which leave the
            // count at -1.
            if (obj is IEnumerable<object>  )
              num = (obj as IEnumerable<object>  ).Count<object>();
            else
              if (obj is int)
              num = (int) obj;
            break;
          }
        }
      }
      // -1 means no count was found because the link, the parameter or a usable argument is
      // missing; only a log entry is written and no window opens.
      if (num == -1)
        Diagnostics.Logger.Log(Resources.StringTable.LoopCountMissingMessage());
      else
      {
        // Uses the default caption when the method has no URL.
        string  text2 = RevitHelpers.RevitExtensions2.GetMethodUrl(method) ?? Resources.StringTable.DefaultProgressCaption();
          progressWindow = App.ViewModels.ProgressWindow.Create(RevitHelpers.RevitExtensions2.GetMethodIcon(method), num, text2, RibbonHelpers.GetMainWindowHandle());
      }
    }

    public void Start(string title, int count, string caption = "{currentValue} of {totalCount} elements processed")
    {
      progressWindow = App.ViewModels.ProgressWindow.Create(title, count, caption, RibbonHelpers.GetMainWindowHandle());
    }
    public Models2.NameKind Update(string message = null)
    {
      // With no window, Kind0 is returned and nothing is updated.
      if(progressWindow ==  null)
        return  Models2.NameKind.Kind0;
      // After a cancellation the window is not updated again until Reset clears the flag.
      if(cancelled)
        return Models2.NameKind.Kind4;
      Models2.NameKind  state =  progressWindow.Update(message);
        cancelled = (state == Models2.NameKind.Kind4);
        return state;
    }
    public Models2.NameKind Update(double current, double total, string message = null)
    {
      if(progressWindow ==  null)
        return  Models2.NameKind.Kind0;
      if(cancelled)
        return Models2.NameKind.Kind4;
      Models2.NameKind  state =  progressWindow.Update(message);
        cancelled = (state == Models2.NameKind.Kind4);
        return state;
    }
    public void Reset()
    {
      // Stop clears the window first, so later Update calls return Kind0 until Start runs again.
      Stop();
      cancelled = false;
    }
    public void  Stop()
    {
      if(progressWindow !=  null)
      {
        progressWindow.Close();
        progressWindow = null;
      }
    }
    public bool  IsCancelled()
    {
      return  cancelled;
    }
  }
}
