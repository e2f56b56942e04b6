/*
 * Starts two contour effects on the same rectangle from opposite corners, upper right and lower
 * left. Both move clockwise at the same speed, so they stay half a lap apart. StopEmit can destroy
 * both early.
 */
using UnityEngine;

public class DoubleContour : MonoBehaviour {
	private GameObject first;
	private GameObject second;

	public void Emit(Transform parent, float width, float height, float period, float duration) {
		// Runs only while neither effect is held. Destroyed Unity objects compare equal to null,
		// so Emit works again once both have ended.
		if(first == null && second == null) {
			            
			//Создаём сами компоненты содержащие инфу о первой и второй линии
			ContourEffect.ContourInitData initData1 = new ContourEffect.ContourInitData () {
				Parent = parent,
				Size = new Size() { Width = width, Height = height },
				StartPosition = ContourEffect.StartPosition.UpperRight,
				Duration = duration,
				Period = period
			};
			
			ContourEffect.ContourInitData initData2 = new ContourEffect.ContourInitData () {
				Parent = parent,
				Size = new Size() { Width = width, Height = height },
				StartPosition = ContourEffect.StartPosition.LowerLeft,
				Duration = duration,
				Period = period
			};
			
			first = CreateContour(initData1);
			second = CreateContour(initData2);
		}
	}

	/// <summary>
	/// The ContourEffect component is added at runtime, not taken from the prefab, and Init must
	/// run before Emit.
	/// </summary>
	private GameObject CreateContour(ContourEffect.ContourInitData d1) {		
		GameObject gameObj = (GameObject) Instantiate (PrefabsHolder.GetContourParticles ());
		//Компоненты с инфой добавляем в сам эффект
		gameObj.AddComponent<ContourEffect>().Init(d1);
		
		//Запускаем эффект
		gameObj.GetComponent<ContourEffect>().Emit();
		return gameObj;
	}

	public void StopEmit() {
		if(first) {
			Destroy(first);
		}
		if(second) {
			Destroy(second);
		}
	}
}
