// Stand-in for Windows Workflow Foundation 3's System.Workflow.ComponentModel, which Mono lacks:
// the activity tree and parameter bindings that a state machine workflow builds in InitializeComponent.
using System;
using System.Collections.Generic;
using System.Workflow.Activities;
using System.Workflow.Runtime;

namespace System.Workflow.ComponentModel
{
    public class Activity
    {
        public string Name { get; set; }

        /// <summary>
        /// Does this activity's work for the instance that received the event.
        /// </summary>
        internal virtual void Execute(WorkflowInstance instance, ExternalDataEventArgs e)
        {
        }
    }

    public class CompositeActivity : Activity
    {
        private readonly List<Activity> _activities = new List<Activity>();

        public List<Activity> Activities
        {
            get { return _activities; }
        }

        public bool CanModifyActivities { get; set; }

        internal override void Execute(WorkflowInstance instance, ExternalDataEventArgs e)
        {
            foreach (Activity activity in _activities)
            {
                activity.Execute(instance, e);
            }
        }

        internal Activity FindActivity(string name)
        {
            if (this.Name == name)
                return this;
            foreach (Activity activity in _activities)
            {
                CompositeActivity composite = activity as CompositeActivity;
                Activity found = composite != null ? composite.FindActivity(name) : (activity.Name == name ? activity : null);
                if (found != null)
                    return found;
            }
            return null;
        }
    }

    public sealed class DependencyProperty
    {
        internal DependencyProperty()
        {
        }
    }

    /// <summary>
    /// Reads the property Path of the activity called Name in the running workflow.
    /// </summary>
    public sealed class ActivityBind
    {
        public string Name { get; set; }
        public string Path { get; set; }

        internal object GetValue(CompositeActivity workflow)
        {
            Activity source = workflow.FindActivity(this.Name);
            if (source == null)
                throw new InvalidOperationException("No activity named " + this.Name + " in the workflow.");
            return source.GetType().GetProperty(this.Path).GetValue(source, null);
        }
    }

    public sealed class WorkflowParameterBinding
    {
        public static readonly DependencyProperty ValueProperty = new DependencyProperty();

        private ActivityBind _valueBind;

        public string ParameterName { get; set; }

        /// <summary>
        /// ValueProperty is the only property a parameter binding has.
        /// </summary>
        public void SetBinding(DependencyProperty dependencyProperty, ActivityBind bind)
        {
            _valueBind = bind;
        }

        internal object GetValue(CompositeActivity workflow)
        {
            return _valueBind.GetValue(workflow);
        }
    }
}
