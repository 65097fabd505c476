// The engine host's part: builds the scene that a Unity scene file would hold, loads the design
// named on the command line, frames the camera on it as a user does in the editor, sets CAD_Class'
// draw flag and runs frames until SaveFile has written TD.json and quit.
using RALMEREL;
using UnityEngine;
using ZALBEREX;

GameObject mainCamera = new GameObject("Main Camera");
mainCamera.AddComponent<Camera>();
GameObject target = new GameObject("GARVEDEX");
target.AddComponent<BoxCollider>();
target.transform.parent = mainCamera.transform;
RalmeRelClass ralmeRelClass = mainCamera.AddComponent<RalmeRelClass>();
mainCamera.AddComponent<GLDebug>();
CAD_Class cadClass = mainCamera.AddComponent<CAD_Class>();
cadClass.check = true;
cadClass.removeExtra = true;

Loader loader = new GameObject("Loader").AddComponent<Loader>();
loader.url = args[0];
// The download is read within the first frames; a failed one has been reported by Loader.
Engine.Run(2);
if (ralmeRelClass.GG_Model == null)
{
    return 1;
}

Transform wardrobe = ralmeRelClass.Meshes[0].transform;
while (wardrobe.parent != null)
{
    wardrobe = wardrobe.parent;
}
RalmeRelModel model = loader.RalmeRelModel;
mainCamera.transform.rotation = model.CameraAngle();
mainCamera.transform.position = model.Centroid(wardrobe);
cadClass.draw = true;
Engine.Run();
return 0;
