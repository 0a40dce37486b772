/*
 * Pages through the pg objects. PgProx and PgAnte move the index i one step without leaving the
 * array's range, and Update shows only page i each frame.
 */
using UnityEngine;

public class HowToPlay : MonoBehaviour
{
    public GameObject[] pg;
    public GameObject   ant;
    public GameObject   prox;
    public int i;


    void Start()
    {

    }

    public void PgProx()
    {
        if(i == pg.Length -1 ){

            i=i;
            

        }
        else{
            i++;
        }
    }

    public void PgAnte()
    {
        if(i == 0 ){
            i = i;
            
        }
        else{
            i--;
        }
    }

    void Update()
    {
        for(int x = 0; x < pg.Length; x++){
            if(x == i){
                pg[x].gameObject.SetActive(true);
            }
            else{
                pg[x].gameObject.SetActive(false);
            }
        }

        // The back button is hidden on the first page and the next button on the last one; pages
        // in between show both.
        if(i==0)
        {
            ant.gameObject.SetActive(false);
            prox.gameObject.SetActive(true);
        }
        else
            if(i == pg.Length-1){
                prox.gameObject.SetActive(false);
                ant.gameObject.SetActive(true);
            }
            else{
                ant.gameObject.SetActive(true);
                prox.gameObject.SetActive(true);
            }


    }
}
