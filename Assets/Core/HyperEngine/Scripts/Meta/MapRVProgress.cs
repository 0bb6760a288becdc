/*
 * Per-map counter with a next date, defaulting to DateTime.MinValue.
 */
using System;

namespace Assets.Core.HyperEngine.Scripts.Meta
{
    [Serializable]
    public class MapRVProgress
    {
        public int Counter;
        public DateTime NextDate = DateTime.MinValue;
    }
}
