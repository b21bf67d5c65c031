/*
 * Exposes a static PriteTix accessor that returns GarreLix.Instance.
 */
using UnityEngine;

namespace MelviRia
{
	public class QuavaVia : MonoBehaviour
	{
		public static PriteTix Instance
		{
			get
			{
				return GarreLix.Instance;
			}
		}
	}
}
