/*
 * Contract for checking wallet availability and adding a card from an event handler.
 */
using System;

namespace JaldeTor.Interfaces
{
    public interface IAppleWallet
    {
        bool IsAvailable();

        void AddCard(object sender, EventArgs e);
    }
}
