/*
 * Checks that the item loads its mesh from a binary file under Application.dataPath that its
 * Objpath names, only after some input has run, and what an empty or unknown Objpath leaves in the
 * mesh.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ItemTests
{
    static CustomItemModel Item => Scene.Find("Item").GetComponent<CustomItemModel>();

    [Fact]
    public void LoadsTheModelThatObjpathNames()
    {
        Example.Build();
        // A fresh temporary folder on each run keeps files from earlier runs out of the way.
        Application.dataPath = Directory.CreateTempSubdirectory().FullName;
        Directory.CreateDirectory(Application.dataPath + "/Models/Items");
        using (BinaryWriter writer = new BinaryWriter(File.Create(Application.dataPath + "/Models/Items/crate.model")))
        {
            // Two int 3s come ahead of the nine floats and three ints that the asserts expect back
            // as three vertices and the triangle list.
            writer.Write(3);
            writer.Write(3);
            foreach (float f in new float[] { 1, 2, 3, 4, 5, 6, 7, 8, 9.5f }) writer.Write(f);
            foreach (int i in new[] { 2, 0, 1 }) writer.Write(i);
        }
        Scene.Then("80");
        Assert.Null(Item.meshmodel);
        Scene.Then("20");
        Assert.Equal(new[] { new Vector3(1, 2, 3), new Vector3(4, 5, 6), new Vector3(7, 8, 9.5f) }, Item.meshmodel.vertices);
        Assert.Equal(new[] { 2, 0, 1 }, Item.meshmodel.triangles);
    }

    [Fact]
    public void EmptyObjpathLeavesTheMeshAsItWas()
    {
        Example.Build();
        Mesh mesh = new Mesh();
        Item.Objpath = string.Empty;
        Item.meshmodel = mesh;
        Scene.Then("100");
        Assert.Same(mesh, Item.meshmodel);
    }

    [Fact]
    public void MissingFileGivesNoMesh()
    {
        Example.Build();
        Item.Objpath = "missing";
        Item.meshmodel = new Mesh();
        Scene.Then("100");
        Assert.Null(Item.meshmodel);
    }
}
