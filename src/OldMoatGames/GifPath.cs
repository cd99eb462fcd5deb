namespace OldMoatGames
{

	/// <summary>
	/// Gif source path.
	/// </summary>
	public enum GifPath
	{
		StreamingAssetsPath,
		PersistentDataPath,
		TemporaryCachePath
	}

	/// <summary>
	/// Gifplayer's states
	/// </summary>
	public enum GifPlayerState
	{
		PreProcessing,
		Loading,
		Stopped,
		Playing,
		Error,
		Disabled
	}
}
