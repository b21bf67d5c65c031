/*
 * Declares an empty class in the MelviRia namespace with no members.
 */
using UnityEngine;

namespace MelviRia
{
	public class IOSInterface
	{
	}
}
