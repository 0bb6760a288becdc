/*
 * An empty MonoBehaviour with no members of its own.
 */
using UnityEngine;

namespace Infra.Controllers
{
    public class ContextBehavior : MonoBehaviour
    {
    }
}
