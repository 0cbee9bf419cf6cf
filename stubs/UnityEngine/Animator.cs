// Stand-in for Unity's UnityEngine.Animator and AnimatorStateInfo (not the engine): parameters by name or
// StringToHash id, Play, and the current state of the panels' controllers ("Open" while the bool "Open" is
// true, "Closed" otherwise), or the state last played when Play came after the last setting of "Open".
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		readonly string stateName;

		internal AnimatorStateInfo(string stateName)
		{
			this.stateName = stateName;
		}

		// The state's name, or its path under the base layer ("Base Layer.Closed").
		public bool IsName(string name)
		{
			if (name == null || stateName == null)
				return false;
			return name == stateName || name == "Base Layer." + stateName;
		}
	}

	public class Animator : Behaviour
	{
		static readonly int openId = StringToHash("Open");
		static uint[] crcTable;

		readonly Dictionary<int, bool> bools = new Dictionary<int, bool>();

		string playedState;
		// Counts the changes that decide the state: the later of Play and setting "Open" wins.
		int changeCount;
		int playedAt = -1;
		int openSetAt = -1;

		// A stable id for a name: the CRC-32 of its UTF-8 bytes.
		public static int StringToHash(string name)
		{
			if (crcTable == null)
			{
				var table = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					table[n] = c;
				}
				crcTable = table;
			}
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in Encoding.UTF8.GetBytes(name ?? string.Empty))
				crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
			return unchecked((int)(crc ^ 0xFFFFFFFFu));
		}

		public void SetBool(int id, bool value)
		{
			bools[id] = value;
			if (id == openId)
				openSetAt = ++changeCount;
		}

		public bool GetBool(int id)
		{
			bool value;
			return bools.TryGetValue(id, out value) && value;
		}

		public void SetFloat(int id, float value)
		{
		}

		public void SetFloat(string name, float value)
		{
			SetFloat(StringToHash(name), value);
		}

		public void Play(string stateName)
		{
			playedState = stateName;
			playedAt = ++changeCount;
		}

		// State changes are immediate: there is never a transition under way.
		public bool IsInTransition(int layerIndex)
		{
			return false;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			if (playedState != null && playedAt > openSetAt)
				return new AnimatorStateInfo(playedState);
			return new AnimatorStateInfo(GetBool(openId) ? "Open" : "Closed");
		}
	}
}
