/*
 * Carries a single Guid, set once by the constructor and never reassigned afterwards.
 */
using System;

namespace Cyrerio.ViewModel.Message
{
    public class TabClosedMessage
    {
        public Guid Id { get; }

        public TabClosedMessage(Guid id)
        {
            Id = id;
        }
    }
}
