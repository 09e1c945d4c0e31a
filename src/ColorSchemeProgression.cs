using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName="Never Stop/Color Progression")]
public class ColorSchemeProgression : ScriptableObject {
	
	[HideInInspector]
	public float ScoreToLoop;

	[SerializeField] private ColorSchemeProgressionDefinition[] progressionDefinitions;
	
	private void OnValidate() {

		float currentPoint = 0;

		for(int i = 0; i < progressionDefinitions.Length; i++) {
			// Each definition starts where the previous one ends, so lengths 100, 200, 300 give
			// start points 0, 100 and 300.
			progressionDefinitions[i].startPoints = currentPoint;
			currentPoint += progressionDefinitions[i].length;
		}

		// The loop length is the sum of all lengths, which for 100, 200, 300 is 600.
		ScoreToLoop = 0;
		foreach(ColorSchemeProgressionDefinition def in progressionDefinitions) {
			ScoreToLoop += def.length;
		}
	}

	public ColorSchema SchemaForPoints(float points) {

		// Brings points into the range 0 to ScoreToLoop by repeated subtraction, so 1350 with a
		// loop of 600 becomes 150.
		for(; points >= ScoreToLoop; points-=ScoreToLoop);

		ColorSchemeProgressionDefinition lastDefinition = progressionDefinitions[progressionDefinitions.Length - 1];

		// The loop ends where the last definition ends.
		float point = points % (lastDefinition.startPoints + lastDefinition.length);
		ColorSchema bestSchemaForPointsYet = progressionDefinitions[0].schema;

		foreach(ColorSchemeProgressionDefinition def in progressionDefinitions) {
			// Definitions are visited in start order, so the last one whose start is at or below
			// the point wins.
			if(def.startPoints <= point) {
				bestSchemaForPointsYet = def.schema;
			} else {
				//schemas are ordered by score, we can return here
				return bestSchemaForPointsYet;
			}
		}

		return bestSchemaForPointsYet;
	}

	/// <summary>
	/// Lists every definition whose start point has been reached, counting each pass through the
	/// loop separately.
	/// </summary>
	public List<ColorSchemeProgressionDefinition> GetCompletedColors(float points) {
		//how often we looped over the schema
		int overAllLength = Mathf.FloorToInt(points/ScoreToLoop) + 1;

		//total number of color schemas we traveled through (empty list init)
		List<ColorSchemeProgressionDefinition> totalNumberOfSchemas = new List<ColorSchemeProgressionDefinition>();

		//for this amount of overallLength
		for (int i = 0; i < overAllLength; i++) {
			for (int j = 0; j < progressionDefinitions.Length; j++) {
                //compute new points needed to break this progression definition
                float newPoints = progressionDefinitions[j].startPoints + ScoreToLoop * i;
                // With a loop of 600 and 650 points, the second pass adds only the definition
                // starting at 0.
                if(newPoints <= points)
				    totalNumberOfSchemas.Add(progressionDefinitions[j]);
			}
		}

		return totalNumberOfSchemas;

	}
	
}
