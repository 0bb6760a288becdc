/*
 * Serializable settings holding the item container prefab that AtoBController instantiates.
 */
using System;
using UnityEngine;

namespace Infra.AtoB
{
    [Serializable]
    public class AtoBSettings
    {
        public AtoBItem MovingObjectContainer;
    }
}
