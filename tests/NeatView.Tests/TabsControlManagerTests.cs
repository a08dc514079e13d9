/*
 * Checks that running the shared manager's new-tab command raises its new-tab event exactly once,
 * with the manager itself as the sender.
 */
using System;
using NeatView.Controls.TabsControl;
using Xunit;

namespace NeatView.Tests
{
    public class TabsControlManagerTests
    {
        [Fact]
        public void NewTabCommandRaisesNewTabClicked()
        {
            // Instance is a shared singleton, so anything subscribed here stays visible to other
            // tests.
            var manager = TabsControlManager.Instance;
            object sender = null;
            int raised = 0;
            EventHandler handler = (s, e) => { sender = s; raised++; };

            manager.NewTabClicked += handler;
            try
            {
                manager.NewTabCommand.Execute(null);
            }
            finally
            {
                // Unsubscribing in finally keeps this handler from firing in later tests, even if
                // Execute throws.
                manager.NewTabClicked -= handler;
            }

            Assert.Equal(1, raised);
            Assert.Same(manager, sender);
        }
    }
}
