using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

namespace SSMSToolsPackB
{
    public sealed class CommandBinding
    {
        private EnvDTE.Command command;
        private System.Collections.Generic.List<Microsoft.VisualStudio.CommandBars.CommandBarControl> controls;
        private CanExecuteHandler handler;
        private Microsoft.VisualStudio.Shell.Interop.IVsProfferCommands3 profferCommands;
        private System.ComponentModel.Design.IMenuCommandService menuCommandService;

        public CommandBinding(EnvDTE.Command command,
                              Microsoft.VisualStudio.Shell.Interop.IVsProfferCommands3 profferCommands,
                              System.ComponentModel.Design.IMenuCommandService menuCommandService)
        {
            controls = new List<Microsoft.VisualStudio.CommandBars.CommandBarControl>();
            if (menuCommandService == null) return;

            this.command = command;
            this.menuCommandService = menuCommandService;
            this.profferCommands = profferCommands;

            var commandId = new System.ComponentModel.Design.CommandID(new System.Guid(EmbeddedResourceLoader.GetDataValue(9943)), this.command.ID);

            var menuCommand = new Microsoft.VisualStudio.Shell.OleMenuCommand(new System.EventHandler(this.OnInvoked), commandId);

            this.menuCommandService.AddCommand(menuCommand);
        }

        private void OnInvoked(object sender, System.EventArgs e) { handler.Invoke(); }

        public EnvDTE.Command Command
        {
            get { return command; }
        }

        public void SetHandler(CanExecuteHandler handler) { this.handler = handler; }

        public bool IsEnabled() { return IntConstants.fi(1) != 0; }

        public Microsoft.VisualStudio.CommandBars.CommandBarControl AddControl(
            Microsoft.VisualStudio.CommandBars.CommandBar commandBar)
        {
            return this.AddControlAt(commandBar, commandBar.Controls.Count + IntConstants.fi(1), IntConstants.fi(0) != 0);
        }

        public Microsoft.VisualStudio.CommandBars.CommandBarControl AddControlAt(
            Microsoft.VisualStudio.CommandBars.CommandBar commandBar, int position, bool beginGroup)
        {
            Microsoft.VisualStudio.CommandBars.
                CommandBarControl control = (Microsoft.VisualStudio.CommandBars.CommandBarControl)command.AddControl(commandBar, position);

            controls.Add(control);
            control.BeginGroup = beginGroup;
            return control;
        }

        public void Unregister()
        {
            System.ComponentModel.Design.MenuCommand menuCommand = default(System.ComponentModel.Design.MenuCommand);
            System.ComponentModel.Design.CommandID commandId;

            for (int index = controls.Count - IntConstants.fi(1); index >= IntConstants.fi(0); index = index - IntConstants.fi(1))
            {
                Microsoft.VisualStudio.CommandBars.CommandBarControl control = this.controls[index];
                this.RemoveControl(control);
            }

            commandId = new System.ComponentModel.Design.CommandID(new System.Guid(EmbeddedResourceLoader.GetDataValue(9778)), command.ID);
            menuCommand = this.menuCommandService.FindCommand(commandId);
            this.menuCommandService.RemoveCommand(menuCommand);
            this.profferCommands.RemoveNamedCommand(command.Name);
            command = null;
        }

        public void RemoveControl(Microsoft.VisualStudio.CommandBars.CommandBarControl control)
        {
            try
            {
                this.controls.Remove(control);
                control.Delete(IntConstants.fi(1) != 0);
            }
            catch
            {
            }
        }

        public delegate bool CanExecuteHandler();
    }

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.4084.0")]
    [System.ComponentModel.DesignerCategory("code")]
    [System.Web.Services.WebServiceBinding(Name = "SsmsToolsPackServiceSoap",
                                           Namespace = "http://www.queryhelper.example/")]
    public class SsmsToolsPackClient : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        private System.Threading.SendOrPostCallback zadnjaVerzijaOperationCompleted;
        private System.Threading.SendOrPostCallback javiNapakoOperationCompleted;
        private System.Threading.SendOrPostCallback podajPovratnoInformacijoOperationCompleted;
        private bool useDefaultCredentialsSetExplicitly;

        public SsmsToolsPackClient()
        {
            Url = SSMSToolsPackB.Properties.Settings.GetInstance().SSMSToolsPackB_SSMSToolsPackWebService_SsmsToolsPackService;
            if (this.IsLocalFileSystemWebService(Url))
            {
                this.UseDefaultCredentials = IntConstants.fi(1) != 0;
                this.useDefaultCredentialsSetExplicitly = IntConstants.fi(0) != 0;
            }
            else
            {
                useDefaultCredentialsSetExplicitly = IntConstants.fi(1) != 0;
            }
        }

        public new string Url
        {
            get { return base.Url; }
            set
            {
                if (this.IsLocalFileSystemWebService(base.Url)
                    && !useDefaultCredentialsSetExplicitly
                    && !this.IsLocalFileSystemWebService(value))
                {
                    base.UseDefaultCredentials = IntConstants.fi(0) != 0;
                }

                base.Url = value;
            }
        }

        public new bool UseDefaultCredentials
        {
            get { return base.UseDefaultCredentials; }
            set
            {
                base.UseDefaultCredentials = value;
                this.useDefaultCredentialsSetExplicitly = IntConstants.fi(1) != 0;
            }
        }

        public event VersionCompletedEventHandler ZadnjaVerzijaCompleted;

        public event JaviNapakoCompletedEventHandler JaviNapakoCompleted;

        public event FeedbackCompletedEventHandler PodajPovratnoInformacijoCompleted;

        [System.Web.Services.Protocols.SoapDocumentMethod(
            "http://www.queryhelper.example/ZadnjaVerzija", RequestNamespace = "http://www.queryhelper.example/",
            ResponseNamespace = "http://www.queryhelper.example/",
            Use = System.Web.Services.Description.SoapBindingUse.Literal,
            ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ZadnjaVerzija()
        {
            object[] results = this.Invoke(EmbeddedResourceLoader.GetDataValue(9833), new object[IntConstants.fi(0)]);
            return ((string)(results[IntConstants.fi(0)]));
        }

        public void ZadnjaVerzijaAsync() { this.ZadnjaVerzijaAsync(null); }

        public void ZadnjaVerzijaAsync(object userState)
        {
            if ((zadnjaVerzijaOperationCompleted == null ? 0 : 1) == 0)
            {
                this.zadnjaVerzijaOperationCompleted = new System.Threading.SendOrPostCallback(this.OnZadnjaVerzijaOperationCompleted);
            }

            InvokeAsync(EmbeddedResourceLoader.GetDataValue(9855), new object[IntConstants.fi(0)], this.zadnjaVerzijaOperationCompleted, userState);
        }

        private void OnZadnjaVerzijaOperationCompleted(object arg)
        {
            if (ZadnjaVerzijaCompleted != null)
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.
                    InvokeCompletedEventArgs)arg;
                this.ZadnjaVerzijaCompleted(this, new VersionCompletedEventArgs(invokeArgs.Results,
                                    invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethod("http://www.queryhelper.example/JaviNapako",
                                                          RequestNamespace = "http://www.queryhelper.example/",
                                                          ResponseNamespace = "http://www.queryhelper.example/",
                                                          Use = System.Web.Services.Description.SoapBindingUse.Literal,
                                                          ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool JaviNapako(string a, string @do)
        {
            string methodName = EmbeddedResourceLoader.GetDataValue(9805);
            object[] parameters = new object[IntConstants.fi(5)];
            parameters[IntConstants.fi(0)] = a;
            parameters[IntConstants.fi(1)] = @do;
            object[] results = this.Invoke(methodName, parameters);
            return ((bool)(results[IntConstants.fi(0)]));
        }

        public void JaviNapakoAsync(string a, string @do) { this.JaviNapakoAsync(a, @do, null); }

        public void JaviNapakoAsync(string a, string @do, object userState)
        {
            if ((javiNapakoOperationCompleted == null ? 0 : 1) == 0)
            {
                this.javiNapakoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnJaviNapakoOperationCompleted);
            }

            string methodName = EmbeddedResourceLoader.GetDataValue(9798);
            object[] parameters = new object[IntConstants.fi(5)];
            parameters[IntConstants.fi(0)] = a;
            parameters[IntConstants.fi(1)] = @do;
            this.InvokeAsync(methodName, parameters, this.javiNapakoOperationCompleted, userState);
        }

        private void OnJaviNapakoOperationCompleted(object arg)
        {
            if (JaviNapakoCompleted != null)
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.
                    InvokeCompletedEventArgs)arg;
                this.JaviNapakoCompleted(this, new JaviNapakoCompletedEventArgs(invokeArgs.Results, invokeArgs.Error,
                                    invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        [System.Web.Services.Protocols.SoapDocumentMethod(
            "http://www.queryhelper.example/PodajPovratnoInformacijo",
            RequestNamespace = "http://www.queryhelper.example/",
            ResponseNamespace = "http://www.queryhelper.example/",
            Use = System.Web.Services.Description.SoapBindingUse.Literal,
            ParameterStyle = System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool PodajPovratnoInformacijo(string a)
        {
            string methodName = EmbeddedResourceLoader.GetDataValue(9819);
            object[] parameters = new object[IntConstants.fi(1)];
            parameters[IntConstants.fi(0)] = a;
            object[] results = this.Invoke(methodName, parameters);
            return ((bool)(results[IntConstants.fi(0)]));
        }

        public void PodajPovratnoInformacijoAsync(string a) { this.PodajPovratnoInformacijoAsync(a, null); }

        public void PodajPovratnoInformacijoAsync(string a, object userState)
        {
            if ((podajPovratnoInformacijoOperationCompleted == null ? 0 : 1) == 0)
            {
                this.podajPovratnoInformacijoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnPodajPovratnoInformacijoOperationCompleted);
            }

            string methodName = EmbeddedResourceLoader.GetDataValue(10146);
            object[] parameters = new object[IntConstants.fi(1)];
            parameters[IntConstants.fi(0)] = a;
            this.InvokeAsync(methodName, parameters, this.podajPovratnoInformacijoOperationCompleted, userState);
        }

        private void OnPodajPovratnoInformacijoOperationCompleted(object arg)
        {
            if (PodajPovratnoInformacijoCompleted != null)
            {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = (System.Web.Services.Protocols.
                    InvokeCompletedEventArgs)arg;
                this.PodajPovratnoInformacijoCompleted(this, new FeedbackCompletedEventArgs(invokeArgs.Results, invokeArgs.Error,
                                    invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }

        public new void CancelAsync(object userState) { base.CancelAsync(userState); }

        private bool IsLocalFileSystemWebService(string url)
        {
            if (url == null)
            {
                return IntConstants.fi(0) != 0;
            }

            if (url == string.Empty)
            {
                return IntConstants.fi(0) != 0;
            }

            var uri = new System.Uri(url);
            if (uri.Port >= IntConstants.fi(175)
                && string.Compare(uri.Host, EmbeddedResourceLoader.GetDataValue(10117),
                                  (System.StringComparison)IntConstants.fi(11)) == 0)
            {
                return IntConstants.fi(1) != 0;
            }

            return IntConstants.fi(0) != 0;
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.4084.0")]
    [System.ComponentModel.DesignerCategory("code")]
    public class VersionCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;
        internal VersionCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public string Version
        {
            get
            {
                this.RaiseExceptionIfNecessary(); return (string)this.results[IntConstants.fi(0)];
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.4084.0")]
    [System.ComponentModel.DesignerCategory("code")]
    public class JaviNapakoCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;
        internal JaviNapakoCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result
        {
            get
            {
                this.RaiseExceptionIfNecessary(); return (bool)this.results[IntConstants.fi(0)];
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.8.4084.0")]
    [System.ComponentModel.DesignerCategory("code")]
    public class FeedbackCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        private object[] results;
        internal FeedbackCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) {
            this.results = results;
        }
        public bool Result
        {
            get
            {
                this.RaiseExceptionIfNecessary(); return (bool)this.results[IntConstants.fi(0)];
            }
        }
    }
}

namespace SSMSToolsPackB.Properties
{
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute(
        "Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.7.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        public static Settings GetInstance() { return defaultInstance; }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(
            global::System.Configuration.SpecialSetting.WebServiceUrl)]
        [global::System.Configuration.DefaultSettingValueAttribute(
            "https://www.queryhelper.example/queryhelperservice.asmx")]
        public string SSMSToolsPackB_SSMSToolsPackWebService_SsmsToolsPackService
        {
            get { return ((string)(this[EmbeddedResourceLoader.GetDataValue(10143)])); }
        }

        private static Settings defaultInstance = ((Settings)(global::System.Configuration.SettingsBase.Synchronized(new Settings())));
    }
}
