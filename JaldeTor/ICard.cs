/*
 * Contract for adding a card to a wallet and storing image details.
 */
using JaldeTor.Models;
using System.Collections.Generic;

namespace JaldeTor
{
    public interface ICard
    {
        void AddCardToWallet();
        void SaveIdCardToStorage(List<ImageDetailsModel> mList);
    }
}
