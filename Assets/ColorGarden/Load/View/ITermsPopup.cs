/*
 * Contract for a terms popup that can be shown and reports approval.
 */
using System;

namespace ColorGarden.Load.View
{
    public interface ITermsPopup
    {
        event Action OnApproved;
        void SetActive(bool value);
    }
}
