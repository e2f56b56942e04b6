namespace Veltafen.PlayerAPI
{
	/// <summary>
	/// A part of the player saved under its key; a load starts from nothing and restores what was saved.
	/// </summary>
	public abstract class PlayerSaveable<T> : ISaveable<T> where T : class, new()
	{
		public abstract T GetSaveable();

		public abstract string GetSaveKey();

		public abstract void Clear();

		protected abstract void Restore(T data);

		public void Save()
		{
			SaveManager.Save<T>(this);
		}

		public void Load()
		{
			Clear();
			Restore(SaveManager.Load<T>(this) ?? new T());
		}
	}
}
