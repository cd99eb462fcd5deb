// Stand-in for the AnimatedGifPlayer component (outside code, not its source): it loads the GIF
// named by FileName from the GifPath folder, shows a blank texture of the GIF's size on its
// object's RawImage and raises OnReady. It decodes no frames.
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace OldMoatGames
{
	public class AnimatedGifPlayer : MonoBehaviour
	{
		public string FileName;
		public GifPath Path = GifPath.StreamingAssetsPath;
		public bool AutoPlay;
		public float TimeScale = 1;
		public GifPlayerState State = GifPlayerState.Disabled;

		public event System.Action OnReady;

		public void Init()
		{
			string file = System.IO.Path.Combine(Folder(), FileName ?? string.Empty);
			if (FileName == null || !File.Exists(file))
			{
				State = GifPlayerState.Error;
				return;
			}
			byte[] head = new byte[10];
			using (FileStream stream = File.OpenRead(file))
				stream.ReadExactly(head, 0, 10);
			// The logical screen's width and height follow the six-byte signature, little-endian.
			GetComponent<RawImage>().texture = new Texture2D(head[6] | head[7] << 8, head[8] | head[9] << 8) { name = FileName };
			if (OnReady != null)
				OnReady();
			State = AutoPlay ? GifPlayerState.Playing : GifPlayerState.Stopped;
		}

		public void Pause()
		{
			State = GifPlayerState.Stopped;
		}

		string Folder()
		{
			if (Path == GifPath.PersistentDataPath)
				return Application.persistentDataPath;
			if (Path == GifPath.TemporaryCachePath)
				return Application.temporaryCachePath;
			return Application.streamingAssetsPath;
		}
	}
}
