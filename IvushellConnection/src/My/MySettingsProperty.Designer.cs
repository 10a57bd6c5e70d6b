namespace IvushellConnection.My
{
    [global::Microsoft.VisualBasic.HideModuleNameAttribute()]
    [global::Microsoft.VisualBasic.CompilerServices.StandardModuleAttribute()]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal sealed class MySettingsProperty
    {
        [global::System.ComponentModel.Design.HelpKeyword("My.Settings")]
        internal static global::IvushellConnection.My.MySettings Settings
        {
            get
            {
                return global::IvushellConnection.My.MySettings.Default;
            }
        }
    }
}
