using UnityEngine;
using UnityEngine.UI;

//Clase mánager de texto en grifo:
public class TextManagerGrifo : MonoBehaviour
{
    /// <summary>
    /// This must be "generation", "fitness" or "grifos"; any other value leaves the text unchanged.
    /// </summary>
    public string showedElement;

    //Numero de generacion:
    int generationNumber;

    //Objeto Textual Interno de Unity:
    private Text textObject;

    private EvolutionGrifo script;

    //Se inicializan las variables:
    void Start()
    {
        textObject = GetComponent<Text>();
        // This needs a GameObject named SystemManager that carries an EvolutionGrifo component in
        // the scene.
        script = GameObject.Find("SystemManager").GetComponent<EvolutionGrifo>();
        generationNumber = script.generationNumber;
    }

    // Se aplican los cambios:
    void Update()
    {
        // The value is read again every frame so that restarts and new generations show up without
        // any event.
        generationNumber = script.generationNumber;

        switch (showedElement)
        {
            case "generation":
                textObject.text = " nGenerations: " + generationNumber;
            break;

            case "fitness":
                 // The fitness is rounded to four decimals, for example 4.33333 is shown as
                 // 4.3333.
                 textObject.text = " Best Fitness: " + "\n " + (Mathf.Round(script.GetBestGenerationGrifo().GetFitness() * 10000) / 10000);
                break;

            case "grifos":
                textObject.text = WriteIndividuals();
            break;
        }
    }

    //Escribe en directo los resultados de los individuos de cada generación:
    string WriteIndividuals()
    {
        string totalString = "";

        Grifo[] gr = script.GetGeneration().GetPopulation();

        // Numbering starts at 1 for display, so the array index is i-1. The list is in descending
        // order of fitness.
        for(int i = 1; i <= ParametrosGrifo.individualsNumber; i++)
        {
            totalString += "   Grifo " + i + ":  " + (Mathf.Round(gr[i-1].GetGenoma().GetCalor() * 10000) / 10000)+ "  " +  (Mathf.Round(gr[i-1].GetGenoma().GetPresion() * 10000) / 10000) + "  ->  " + (Mathf.Round(gr[i-1].GetFitness() * 10000) / 10000) + "\n";
        }
        return totalString;
    }
}
