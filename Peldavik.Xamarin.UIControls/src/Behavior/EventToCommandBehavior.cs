/*
 * Wires an event to a command by reflection. When the behavior is attached, it looks up the event
 * by EventName on the view's runtime type and builds a delegate of that event's exact handler type
 * pointing at OnEvent. It keeps that delegate so the same one can be removed on detach.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace Peldavik.Xamarin.UIControls.Behavior
{
    /// <summary>
    /// Runs a command when the named event of the view it is attached to fires.
    /// </summary>
    public class EventToCommandBehavior : Behavior<View>
    {
        public static readonly BindableProperty EventNameProperty = BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior), null);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior), null);

        /// <summary>
        /// Both fields are kept from attach so that detach removes the very same delegate instance.
        /// </summary>
        EventInfo eventInfo;
        Delegate handler;

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        /// <summary>
        /// Runs with the event's arguments as its parameter.
        /// </summary>
        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            // EventName is read only here, so it has to be set before the behavior is attached;
            // changing it later does not rewire anything.
            eventInfo = bindable.GetType().GetRuntimeEvent(EventName);
            // OnEvent takes (object, EventArgs), so by delegate contravariance it can bind to any
            // handler type whose argument type derives from EventArgs.
            handler = GetType().GetTypeInfo().GetDeclaredMethod(nameof(OnEvent)).CreateDelegate(eventInfo.EventHandlerType, this);
            eventInfo.AddEventHandler(bindable, handler);
        }

        protected override void OnDetachingFrom(View bindable)
        {
            eventInfo.RemoveEventHandler(bindable, handler);
            base.OnDetachingFrom(bindable);
        }

        void OnEvent(object sender, EventArgs eventArgs)
        {
            // CanExecute receives the same event arguments as Execute, so a command can refuse a
            // particular event.
            if (Command != null && Command.CanExecute(eventArgs))
            {
                Command.Execute(eventArgs);
            }
        }
    }
}
