/*
 * Plays the combine sequence for a four-ingredient formula. It locks input, spawns one sprite per
 * ingredient view and moves the sprites along legs of three points each. Each leg starts from the
 * completion callback of the sprite added in the previous leg. From the third leg on, all sprites
 * start at one shared point, and in the last leg they spread to four end points. There particles
 * are spawned, the sprites are destroyed, input is unlocked and the caller's action runs, with the
 * sprites shared between the nested callbacks through captured locals.
 */
using UnityEngine;

public class AlchemyCombineAnimationController {
	/// <summary>
	/// Points are named by sprite index (S) and leg (PATH). A sprite's P0 for a leg equals its P2
	/// for the leg before: sprite 0 ends leg 0 at (309,125,-42), which is where leg 1 starts, so no
	/// sprite jumps between legs.
	/// </summary>
	private readonly Vector3 S0_PATH0_P0 = new Vector3(-390, 125, -42);
	private readonly Vector3 S0_PATH0_P1 = new Vector3(-12, 386, -42);
	private readonly Vector3 S0_PATH0_P2 = new Vector3(309, 125, -42);
	
	private readonly Vector3 S0_PATH1_P0 = new Vector3(309, 125, -42);
	private readonly Vector3 S0_PATH1_P1 = new Vector3(-35.5f, -161, -42);
	private readonly Vector3 S0_PATH1_P2 = new Vector3(501, -199, -42);

	/// <summary>
	/// Sprite 1 appears where sprite 0 ends leg 0 and ends leg 1 at (501,-199) beside sprite 0.
	/// Each sprite index keeps its own z (-42, -42.2, -42.4, -42.6) in every leg.
	/// </summary>
	private readonly Vector3 S1_PATH1_P0 = new Vector3(309, 125, -42.2f);
	private readonly Vector3 S1_PATH1_P1 = new Vector3(796, 191, -42.2f);
	private readonly Vector3 S1_PATH1_P2 = new Vector3(501, -199, -42.2f);
	
	private readonly Vector3 S0_PATH2_P0 = new Vector3(501, -199, -42);
	private readonly Vector3 S0_PATH2_P1 = new Vector3(1, 130, -42);
	private readonly Vector3 S0_PATH2_P2 = new Vector3(-577, -195, -42);
	
	private readonly Vector3 S1_PATH2_P0 = new Vector3(501, -199, -42.2f);
	private readonly Vector3 S1_PATH2_P1 = new Vector3(-38, -59, -42.2f);
	private readonly Vector3 S1_PATH2_P2 = new Vector3(-577, -195, -42.2f);
	
	private readonly Vector3 S2_PATH2_P0 = new Vector3(501, -199, -42.4f);
	private readonly Vector3 S2_PATH2_P1 = new Vector3(-51.4f, -400, -42.4f);
	private readonly Vector3 S2_PATH2_P2 = new Vector3(-577, -195, -42.4f);
	
	private readonly Vector3 S0_PATH3_P0 = new Vector3(-577, -195, -42);
	private readonly Vector3 S0_PATH3_P1 = new Vector3(-658, -195, -42);
	private readonly Vector3 S0_PATH3_P2 = new Vector3(-137.4f, 92, -42);

	private readonly Vector3 S1_PATH3_P0 = new Vector3(-577, -195, -42.2f);
	private readonly Vector3 S1_PATH3_P1 = new Vector3(595, -484, -42.2f);
	private readonly Vector3 S1_PATH3_P2 = new Vector3(104.7f, 92, -42.2f);
	
	private readonly Vector3 S2_PATH3_P0 = new Vector3(-577, -195, -42.4f);
	private readonly Vector3 S2_PATH3_P1 = new Vector3(-331, -570, -42.4f);
	private readonly Vector3 S2_PATH3_P2 = new Vector3(105, -131, -42.4f);
	
	private readonly Vector3 S3_PATH3_P0 = new Vector3(-577, -195, -42.6f);
	private readonly Vector3 S3_PATH3_P1 = new Vector3(-281, -323, -42.6f);
	private readonly Vector3 S3_PATH3_P2 = new Vector3(-140.4f, -141, -42.6f);
	
	/// <summary>
	/// Every leg of every sprite uses this one duration, and only the newest sprite's callback is
	/// awaited before the next leg begins.
	/// </summary>
	private float duration = 0.5f;
	private Vector2 size = new Vector2(120, 120);

	/// <summary>
	/// Reads views[0] to views[3], so views needs at least four entries that have had Init called.
	/// Input stays locked until the innermost callback runs.
	/// </summary>
	public void Complete(AlchemyPanelIngredientView[] views, System.Action resultAction) {
		Game.GetGameState().SetInputLocked(true);
		
		var go0 = ObjectUtils.CreateSpriteWithTexture(views[0].GetData().Ingredient.GetTexture(), S0_PATH0_P0, size);
		go0.AddComponent<AlchemyBezie>().StartMoving(S0_PATH0_P0, S0_PATH1_P1, S0_PATH0_P2, duration, () => {

			var go1 = ObjectUtils.CreateSpriteWithTexture(views[1].GetData().Ingredient.GetTexture(), S1_PATH1_P0, size);
			// The older sprites get null callbacks. They start in the same callback with the same
			// duration, so the next leg assumes they end together with the newest one.
			go0.GetComponent<AlchemyBezie>().StartMoving(S0_PATH1_P0, S0_PATH1_P1, S0_PATH1_P2, duration, null);
			go1.AddComponent<AlchemyBezie>().StartMoving(S1_PATH1_P0, S1_PATH1_P1, S1_PATH1_P2, duration, () => {
				
				var go2 = ObjectUtils.CreateSpriteWithTexture(views[2].GetData().Ingredient.GetTexture(), S2_PATH2_P0, size);
				go0.GetComponent<AlchemyBezie>().StartMoving(S0_PATH2_P0, S0_PATH2_P1, S0_PATH2_P2, duration, null);
				go1.GetComponent<AlchemyBezie>().StartMoving(S1_PATH2_P0, S1_PATH2_P1, S1_PATH2_P2, duration, null);
				go2.AddComponent<AlchemyBezie>().StartMoving(S2_PATH2_P0, S2_PATH2_P1, S2_PATH2_P2, duration, () => {
					
					var go3 = ObjectUtils.CreateSpriteWithTexture(views[3].GetData().Ingredient.GetTexture(), S3_PATH3_P0, size);
					go0.GetComponent<AlchemyBezie>().StartMoving(S0_PATH3_P0, S0_PATH3_P1, S0_PATH3_P2, duration, null);
					go1.GetComponent<AlchemyBezie>().StartMoving(S1_PATH3_P0, S1_PATH3_P1, S1_PATH3_P2, duration, null);
					go2.GetComponent<AlchemyBezie>().StartMoving(S2_PATH3_P0, S2_PATH3_P1, S2_PATH3_P2, duration, null);
					go3.AddComponent<AlchemyBezie>().StartMoving(S3_PATH3_P0, S3_PATH3_P1, S3_PATH3_P2, duration, () => {

						// Passes 0.5f to GameController.Execute. Inside, each particle object is
						// placed at a sprite's final position one unit lower in z, and then the
						// sprites are destroyed.
						GameController.GetSingleton().Execute(() => {
							var particles = PrefabsHolder.GetAlchemyParticlesPrefab();
							ObjectUtils.CreateGameObject(particles, go0.transform.position - Vector3.forward);
							ObjectUtils.CreateGameObject(particles, go1.transform.position - Vector3.forward);
							ObjectUtils.CreateGameObject(particles, go2.transform.position - Vector3.forward);
							ObjectUtils.CreateGameObject(particles, go3.transform.position - Vector3.forward);
							
							Object.Destroy(go0.gameObject);
							Object.Destroy(go1.gameObject);
							Object.Destroy(go2.gameObject);
							Object.Destroy(go3.gameObject);
							
							// Input is unlocked before resultAction, so whatever that action
							// triggers already sees input unlocked.
							Game.GetGameState().SetInputLocked(false);
							
							if (resultAction != null) {
								resultAction();
							}
						}, 0.5f);

					});
					
				});

			});
			
		});
	}
}
