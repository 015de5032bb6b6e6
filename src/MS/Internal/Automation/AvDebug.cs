using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Windows.Automation;
using Microsoft.Win32;
using MS.Win32;

namespace MS.Internal.Automation
{
/// <summary>
/// Managed class mirrors unmanaged class in inc\avdbg.h.
/// </summary>
internal class AvDebug
{
    [DllImport("PresentationDebug.dll", EntryPoint = "DbgExDisplayStackTrace")]
    private static extern bool DbgExDisplayStackTrace(string title, string filename, int line, string message, string stackTrace);

    // Prevent instantiation.
    private AvDebug()
    {
    }

    [Conditional("DEBUG")]
    public static void Trace(string s)
    {
    }

    [Conditional("DEBUG")]
    public static void Assert(bool condition)
    {
    }

    [Conditional("DEBUG")]
    public static void Assert(bool condition, string message)
    {
    }

    [Conditional("DEBUG")]
    private static void xAssert(bool condition, string message, int numIgnoreFrames)
    {
        try
        {
            if (!condition)
            {
                StackTrace trace = new StackTrace(true);
            }
        }
        catch (Exception)
        {
        }
    }

    [Conditional("DEBUG")]
    public static void Assert(Type type, object obj, string message)
    {
        bool isInstance = type.IsInstanceOfType(obj);
    }

    [Conditional("DEBUG")]
    public static void Assert(Type type, object obj)
    {
        bool isInstance = type.IsInstanceOfType(obj);
    }

    public static void Verify(bool condition)
    {
        xVerify(condition, "", 1);
    }

    public static void Verify(bool condition, string message)
    {
        xVerify(condition, message, 1);
    }

    private static void xVerify(bool condition, string message, int numIgnoreFrames)
    {
    }

    [Conditional("DEBUG")]
    public static void DisplayStackTrace(string title, string message, StackTrace trace, int numIgnoreFrames)
    {
        StackFrame topFrame = trace.GetFrame(numIgnoreFrames);
        string fileName = topFrame.GetFileName();
        if (fileName == null)
        {
            fileName = "<no filename info>";
        }

        StringBuilder sb = new StringBuilder(10240);
        int frameCount = trace.FrameCount;
        for (int i = 0; i < frameCount; i++)
        {
            StackFrame frame = trace.GetFrame(i);
            sb.Append(frame.GetILOffset());
            sb.Append("\t");
            sb.Append(frame.GetFileName());
            sb.Append(",");
            sb.Append(frame.GetFileLineNumber());
            sb.Append("\t");

            // reading the method of a frame needs member access
            ReflectionPermission permission = new ReflectionPermission(PermissionState.None);
            permission.Flags = ReflectionPermissionFlag.MemberAccess;
            permission.Assert();
            MethodBase method = frame.GetMethod();
            CodeAccessPermission.RevertAssert();

            if (method.DeclaringType != null)
            {
                sb.Append(method.DeclaringType.Name);
            }
            else
            {
                sb.Append("<none>");
            }
            sb.Append(".");
            sb.Append(method.Name);
            sb.Append("()\t");
        }

        if (DbgExDisplayStackTrace(title, fileName, topFrame.GetFileLineNumber(), message, sb.ToString()))
        {
            Debugger.Break();
        }
    }
}
}
