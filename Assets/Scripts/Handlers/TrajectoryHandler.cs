/*
 * Builds the static path that chain balls follow. A spline mesh is loaded and hidden, and its
 * vertices are flattened to z = 0, cleared of near-duplicate neighbours, trimmed (at the loop back
 * to the start or at a manual count), offset, resampled at equal spacing, and ended with a rising
 * spiral. Start must run before any ball's Update, because balls index trajectoryPoints directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrajectoryHandler : MonoBehaviour {
		public static bool debugMode = GameSettings.debugMode;
		public static List<Vector3> trajectoryPoints;
		public static List<Vector3> typhoonPoints;
		public static GameObject spline;
		public static List<Vector3> splinePoints;
		public static int lastTrajectoryPosition;
		public static Vector3 centerPoint;

		public static void DebugLine(Vector3 pos) {
				// Draws a red segment 100 units long along z, kept on screen for 100 seconds.
				Debug.DrawLine (pos + new Vector3(0, 0, -50), pos + new Vector3(0, 0, 50), Color.red, 100);
		}

		public static void DebugTraj() {
				foreach (Vector3 point in splinePoints) {
						DebugLine(point);
				}

		}

		public static void Start() {

				spline = Instantiate(Resources.Load (GameSettings.LevelSettings.splineToLoad)) as GameObject;
				spline.renderer.enabled = false;
				splinePoints = new List<Vector3>(spline.GetComponent<MeshFilter>().mesh.vertices);

				calculateSplineProjectionOnXY();
				deleteUselessSplinePoints ();

				trajectoryPoints = new List<Vector3> ();

				if (GameSettings.LevelSettings.SplineManualDelimitation == 0) {
						calculateSplineDelimiters ();
				} else {
						// A manual count keeps only the first N vertices; with N = 40 of 60, the
						// last 20 are dropped.
						splinePoints.RemoveRange (GameSettings.LevelSettings.SplineManualDelimitation, splinePoints.Count - GameSettings.LevelSettings.SplineManualDelimitation);
				}
				if (GameSettings.LevelSettings.splineOffset != Vector3.zero) {
						applyOffset (GameSettings.LevelSettings.splineOffset);
				}
				calculateEquidistantTrajectoryPoints (GameSettings.LevelSettings.trajectoryGranulometry);

				addTyphoon (10.0f, 0.98f);

				if (debugMode) {
						DebugTraj ();
				}
		}

		public static void applyOffset(Vector3 offset) {
				for (int i = 0; i< splinePoints.Count -1; i++) {
						splinePoints [i] += offset;
				}
		}
		
		public static void calculateSplineDelimiters() {
				bool looper = false;
				int i;
				var epsilon = GameSettings.epsilon;
				var firstPoint = splinePoints [0];
				for( i = 1; i < splinePoints.Count-1 && looper == false; i ++ ) {
						looper = Vector3.Distance( splinePoints[i], firstPoint ) < epsilon;
				}
				if ( looper == true ) {
						// The loop increments once more after the match, so this step backs up; a
						// match at 30 leaves i = 31, then 30, keeping indices 0 to 29.
						i -= 1;
						splinePoints.RemoveRange( i, splinePoints.Count - i );
				}
		}

		public static void deleteUselessSplinePoints() {
				int i = 0, max = splinePoints.Count;
				float epsilon = GameSettings.epsilon;

				for (; i < max; i++) {
						// Indices wrap with modulo so the last vertex is compared with the first,
						// and max shrinks with each removal to stay equal to Count.
						while (Vector3.Distance (splinePoints [i % max], splinePoints [(i + 1) % max]) < epsilon) {
								splinePoints.RemoveAt ((i + 1) % max);
								max--;
						}
				}
		}

		public static void calculateSplineProjectionOnXY() {
				for (var i = 0; i < splinePoints.Count; i++) {
						var point = splinePoints[i];	
						point.z = 0;
						splinePoints[i] = point;
				}
		}
		
		public static void calculateEquidistantTrajectoryPoints(float distanceValue) {
				var i = 1;
				var indexPoint = 1;
				var remainingDistance = distanceValue;

				trajectoryPoints.Add( splinePoints[0] );
				trajectoryPoints.Add( splinePoints[0] );

				while (i < splinePoints.Count) {
						// trajectoryPoints[indexPoint] is a moving cursor that consumes whole
						// spline segments while the spacing allows, or else stops partway and
						// appends itself as a new point. With spacing 2 from (0,0) toward (3,0), k
						// = 2/3 places (2,0); the cursor then reaches (3,0) with 1 unit left, and
						// that leftover point stays as the last one.
						if (remainingDistance > Vector3.Distance (trajectoryPoints [indexPoint], splinePoints [i])) {
								remainingDistance -= Vector3.Distance (trajectoryPoints [indexPoint], splinePoints [i]);
								trajectoryPoints [indexPoint] = splinePoints [i];
								i++;
						} else {
								var k = remainingDistance / Vector3.Distance (trajectoryPoints [indexPoint], splinePoints [i]); 
								trajectoryPoints [indexPoint] += Vector3.Scale (splinePoints [i] - trajectoryPoints [indexPoint], new Vector3(k, k, k));
														
								trajectoryPoints.Add (trajectoryPoints[indexPoint]);
								indexPoint++;
								remainingDistance = distanceValue;
						}
				}

		}

		public static void addTyphoon(float radius, float helicoidalRatio) {
				var offset = GameSettings.LevelSettings.splineOffset;
				centerPoint = trajectoryPoints [trajectoryPoints.Count - 1] + offset;
				var count = 1;

				// Counts back from the end until a point lies at least radius from the last point,
				// then removes that many points, including the first one outside the radius.
				while (Vector3.Magnitude (centerPoint - trajectoryPoints [trajectoryPoints.Count - count] - offset) < radius) { count++; }

				trajectoryPoints.RemoveRange (trajectoryPoints.Count - count , count);
				lastTrajectoryPosition = trajectoryPoints.Count - 1;

				var eulerToRotate = trajectoryPoints [trajectoryPoints.Count - 1] - centerPoint + offset;

				// Each of the 100 steps turns 5 degrees about z and scales by helicoidalRatio
				// before adding 10 to z, so z follows z = 0.98z + 10 and approaches 500.
				for (count = 0; count < 100; count++) {
						eulerToRotate = Quaternion.Euler(0, 0, 5) * eulerToRotate;

						eulerToRotate *= helicoidalRatio;
						eulerToRotate.z += 10;

						trajectoryPoints.Add (eulerToRotate + centerPoint);
				}
		}
}
