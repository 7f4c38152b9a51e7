using UnityEngine;
using TMPro;

/// <summary>
/// Shows the saved point total, rewriting the text only when the stored value changes so the string
/// is not rebuilt every frame.
/// </summary>
public class AvailablePoints : MonoBehaviour
{
    public TextMeshProUGUI pointsText; // Caixa de texto para exibir os pontos disponíveis

    /// <summary>
    /// Starts at -1, which a saved total never equals on first read, so the first Update always
    /// writes the text.
    /// </summary>
    private int lastPoints = -1; // Armazena o último número de pontos exibidos

    void Start()
    {
        // Inicializar lastPoints para garantir que o texto seja atualizado na primeira chamada de Update
        lastPoints = -1;
    }

    void Update()
    {
        // Obter o número de pontos disponíveis do PlayerPrefs
        int availablePoints = PlayerPrefs.GetInt("availablePoints", 0);

        // Atualizar o texto apenas se os pontos disponíveis tiverem mudado
        if (availablePoints != lastPoints)
        {
            pointsText.text = "Available Points: " + availablePoints.ToString();
            lastPoints = availablePoints;
        }
    }
}
