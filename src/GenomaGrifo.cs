using UnityEngine;

//Clase que posee la unión de los genes de cada grifo: 
public class GenomaGrifo
{
    //Genes de éste grifo (1 y 2):
    public GenGrifo gen1;
    public GenGrifo gen2;
    

    //Constructor:
    public GenomaGrifo()
    {
        // Both genes start at 0; each Grifo constructor overwrites them before the fitness is
        // evaluated.
        gen1 = new GenGrifo(0, "calor");
        gen2 = new GenGrifo(0, "presión");  
    }

    //Todos los métodos de ésta clase giran en entorno a obtener/manejar los genes del genoma
    //Los genes residen en la clase GenGrifo

    //Getters and Setters del Gen1:
    public float GetCalor()
    {
        // gen1 holds the heat value, and it is compared against bestGen1.
        return gen1.GetValue();
    }

    public void SetCalor(float newCalor)
    {
        gen1.SetValue(newCalor); 
    }

    //Getters and Setters del Gen2:
    public float GetPresion()
    {
        // gen2 holds the pressure value, and it is compared against bestGen2.
        return gen2.GetValue();
    }

    public void SetPresion(float newPresion)
    {
        gen2.SetValue(newPresion);
    }
}
