/*
 * Repaints the terrain under this object each frame. At the alphamap cell beneath it, the weight
 * of splat layer 0 moves into layer 1, so the ground it crosses changes texture.
 */
using System;
using UnityEngine;

public class TerrainPainter : MonoBehaviour
{
    Terrain terrain;

    GameObject owner;

    int lastXpaint;
    int lastYpaint;

    // Use this for initialization
    void Start()
    {
        owner = gameObject;

        terrain = GameObject.Find("Terrain").GetComponent<Terrain>();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateTerrainTexture(terrain.terrainData, 0, 1);
    }


    void UpdateTerrainTexture(TerrainData terrainData, int textureNumberFrom, int textureNumberTo)
    {
        var alphaMaps = terrainData.GetAlphamaps(0, 0, terrainData.alphamapWidth, terrainData.alphamapHeight);
        // Converts world position to alphamap indices: the first index comes from world z and the
        // second from world x. Fixed offsets of -16 and +14 are applied before scaling by
        // resolution over terrain size.
        var ownerX = Convert.ToInt32((owner.transform.position.z - 16 - terrain.transform.position.x) / terrain.terrainData.size.x * terrain.terrainData.alphamapWidth);
        var ownerY = Convert.ToInt32((owner.transform.position.x + 14 - terrain.transform.position.z) / terrain.terrainData.size.z * terrain.terrainData.alphamapHeight);

        // Owners off the terrain have no cell to paint.
        if (ownerX < 0 || ownerY < 0 || ownerX >= alphaMaps.GetLength(0) || ownerY >= alphaMaps.GetLength(1))
        {
            return;
        }

        if (ownerX == lastXpaint || ownerY == lastYpaint)
        {
            return;
        }

        // Layer 1 takes the larger of the two weights and layer 0 is zeroed, so a painted cell
        // stays the same. The whole alphamap is written back on each paint.
        alphaMaps[ownerX, ownerY, textureNumberTo] = Mathf.Max(alphaMaps[ownerX, ownerY, textureNumberFrom], alphaMaps[ownerX, ownerY, textureNumberTo]);
        alphaMaps[ownerX, ownerY, textureNumberFrom] = 0;
        terrainData.SetAlphamaps(0, 0, alphaMaps);
    }

}
