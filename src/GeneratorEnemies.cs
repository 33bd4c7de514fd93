/*
 * After a delay, deactivates every listed enemy and has one random pick respawn; RespawnProcess
 * starts the timer, once from Start and again on each later call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GeneratorEnemies : MonoBehaviour
{
    [SerializeField]
    private GameObject[] _enemies;
    [SerializeField]
    private float _respawnDelay = 10f;

    void Start()
    {
        RespawnProcess();
    }


    public void RespawnProcess()
    {
        StartCoroutine(RespawnDelay());
    }

    IEnumerator RespawnDelay()
    {
        yield return new WaitForSeconds(_respawnDelay);
        RespawnEnemy();
    }

    private void RespawnEnemy()
    {
        DisableEnemies();
        // Integer Random.Range excludes its upper bound, so with three enemies the index is 0, 1
        // or 2.
        IEnemy enemy = _enemies[Random.Range(0, _enemies.Length)].GetComponent<IEnemy>();
        enemy.Respawn();
    }

    private void DisableEnemies()
    {
        for (int i = 0; i < _enemies.Length; i++)
        {
            _enemies[i].SetActive(false);
        }
    }
}
