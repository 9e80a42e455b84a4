/*
 * After a 1.5 second wait, copies Objpath from the CustomItemModel on this object and, unless it
 * is empty, loads Models/Items/<Objpath>.model under the data path into that component's
 * meshmodel.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ItemMOD : MonoBehaviour
{
    public string Objpath;

    public virtual IEnumerator Start()
    {
        yield return new WaitForSeconds(1.5f);

        var csScript = (CustomItemModel)GetComponent(typeof(CustomItemModel));
        Objpath = csScript.Objpath;
        
        if (Objpath != string.Empty) 
        {
            print("Loading mesh: " + Objpath);

            var download = new WWW("file://" + Application.dataPath + "/Models/Items/" + Objpath + ".model");

            yield return download;

            csScript.meshmodel = MeshSerializer.ReadMeshFromWWW(download);
        }
    }

    public virtual void Update()
    {
        
    }
}
