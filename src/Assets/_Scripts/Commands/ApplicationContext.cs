/*
 * Builds the dependency-injection context for the app: it registers core services, then maps a
 * signal to an ordered chain of startup commands and fires that signal on launch. The base context
 * calls the overridden hooks in turn, so the command binder bound in addCoreComponents is resolved
 * in instantiateCoreComponents before mapBindings uses it to wire the startup sequence.
 */
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.context.impl;
using strange.extensions.signal.impl;
using strange.framework.api;
using strange.extensions.injector.api;
using strange.extensions.implicitBind;
using Alsanor.RoadToGlory.Commands;
using IUsageStatistics = Alsanor.RoadToGlory.Model.IUsageStatistics;


namespace Alsanor.RoadToGlory
{
    public class ApplicationContext : CrossContext, IApplicationContext
    {
        private ICommandBinder commandBinder;

        public ApplicationContext(IContextView view) : base(view)
        {
            // Hands the binder to the view so ApplicationInit can resolve services such as the
            // lifecycle and signals once construction returns.
            view.InjectionBinder = injectionBinder;
        }
        
        protected override void addCoreComponents ()
        {
            base.addCoreComponents ();
            injectionBinder.Bind<IApplicationContext>().ToValue(this);
            injectionBinder.Bind<IContextView>().ToValue(contextView);
            // Both the instance-provider and injection-binder interfaces resolve to this same
            // binder object.
            injectionBinder.Bind<IInstanceProvider>().Bind<IInjectionBinder>().To(injectionBinder);
            // Bound as a singleton, so the instance stored in commandBinder is the one every later
            // lookup returns.
            injectionBinder.Bind<ICommandBinder>().To<SignalCommandBinder>().ToSingleton();
        }

        protected override void instantiateCoreComponents ()
        {
            base.instantiateCoreComponents ();
            // Must run before mapBindings, because BindInitCommands dereferences this field.
            commandBinder = injectionBinder.GetInstance<ICommandBinder>();
        }

        protected override void mapBindings()
        {
            base.mapBindings ();
            BindInitCommands ();
    
        }
        
        private void BindInitCommands()
        {
            // InSequence runs these commands one after another in the listed order, so reordering
            // changes startup; for example, the audio volume is updated only after the audio
            // settings have been loaded.
            commandBinder.Bind<InitContextSignal> ().InSequence ()
            .To<BindApplicationManager>()
            .To<BindApplicationMediators>()
            .To<BindApplicationSignals>()
            .To<BindSignals>()
            .To<SetupServiceLocator>()
            .To<ShowLoadingScreen>()
            .To<CheckIfShouldShowGameGotStoppedAndNotPlayableView>()
            .To<PerformForcedInstantiations>()
            .To<NotifyFacebookOfActivation>()
            .To<Commands.Config.LoadConfigs> ()
            .To<LoadAudioSettings>()
            .To<UpdateAudioVolume>()
            .To<CancelLocalNotifications>()
            .To<InitializationComplete> ()
            .To<CheckFtueComplete>();
        }

        public override void Launch ()
        {
            // Dispatching this signal starts the command chain bound in BindInitCommands.
            InitContextSignal initSignal = injectionBinder.GetInstance<InitContextSignal>();
            initSignal.Dispatch();
        }
    }

    public class InitContextSignal : Signal { }
}
