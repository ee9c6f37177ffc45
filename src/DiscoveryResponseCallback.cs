/*
 * A serializable Unity event whose listeners receive a DiscoveryResponse.
 */
using System;
using UnityEngine.Events;

[Serializable]
public class DiscoveryResponseCallback : UnityEvent<DiscoveryResponse>
{
}
