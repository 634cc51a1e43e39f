/*
 * Declares the parameterless void delegate used by the CustomResourcesManager events.
 */
using UnityEngine;

namespace CustomCode
{
    public delegate void EmptyEventHandler();
}
