/*
 * Posts a built-in host command through the shared external event and runs a callback once the
 * command is over. Execute looks up the command id, starts a RevitCommandEndedMonitor on the
 * idling event, and posts the command. The monitor's CommandEnded event then runs the callback and
 * clears the static running flag. Raise refuses new requests while that flag is set.
 */
using Autodesk.Revit.UI;

using System;

namespace AlneNex.One.Commons.Core
{
    public class PostableCommandExternalEventInfo : GenericExternalEventInfo
    {
        /// <summary>
        /// Static, so it is shared by all instances: while one posted command is in progress, every
        /// Raise call returns false.
        /// </summary>
        public static bool IsCommandRunning;              
        PostableCommand _postableCommand;        
        public PostableCommandExternalEventInfo()
        {
        }

        public override void Execute(UIApplication app)
        {
            // The flag is set when the request is queued in Raise, set again here, and cleared
            // only in the CommandEnded handler.
            IsCommandRunning = true;
            RevitCommandId revitCommand = RevitCommandId.LookupPostableCommandId(_postableCommand);
            // The monitor is subscribed to idling before the command is posted, so it can see the
            // idle cycles that follow.
            RevitCommandEndedMonitor revitCommandEndedMonitor =
                new RevitCommandEndedMonitor(app);
            revitCommandEndedMonitor.CommandEnded += RevitCommandEndedMonitor_CommandEnded;
            app.PostCommand(revitCommand);
        }

        private void RevitCommandEndedMonitor_CommandEnded(object sender, EventArgs e)
        {
            // Copied to a local before the null check so the same delegate is checked and then
            // called.
            var action = TaskFinised;
            if (action != null)
            {
                action();
            }
            IsCommandRunning = false;
        }

        public static bool Raise(PostableCommand postableCommand, Action taskFinised)
        {
            // Returns false without queuing anything, so callers can tell a refused request from
            // an accepted one.
            if (IsCommandRunning) return false;

            PostableCommandExternalEventInfo info = new PostableCommandExternalEventInfo();
            info._postableCommand = postableCommand;
            info.TaskFinised = taskFinised;
            IsCommandRunning = true;
            
            Raise(info);

            return true;
        }
    }    
}
