/// <summary>
/// The GameState interface allows all game states to have callbacks for common
/// update types (Graphics, physics, and custom update). In addition, Init and Exit
/// functions are provided for setup/teardown.
/// </summary>
public abstract class GameState {
		protected GameManager gameManager;
		
		// Constructor
		protected GameState() {}
		
		public abstract void Init();
		public abstract void Update();
		public abstract void FixedUpdate();
		public abstract void SlowUpdate();
		public abstract void OnGUI();
		public abstract void Exit();
		
	 	public virtual void Init(string image) {}

}
