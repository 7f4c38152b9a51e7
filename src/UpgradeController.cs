using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One upgrade row: buys levels of the skill stored under skillKey with the shared
/// "availablePoints".
/// </summary>
public class UpgradeController : MonoBehaviour
{
  public Slider skillSlider; // Referência para o slider do skill
  public Button skillButton; // Referência para o botão compra
  public TextMeshProUGUI skillLevelText; // Referência para o indicador do total de upgrades do skill
  public TextMeshProUGUI skillButtonText; // Referência para o texto do botão compra
  /// <summary>
  /// The slider's maximum and the purchase limit both come from this value.
  /// </summary>
  public int maxUpgrades = 5; // Número máximo de upgrades
  public string skillKey; // Chave para identificar o skill em PlayerPrefs
  public int baseUpgradeCost;  // Custo inicial do upgrade
  public float upgradeCostMultiplier;  // Multiplicador para aumentar o custo de cada upgrade

  private int skillLevel; // Total de upgrades feitos
  private int upgradeCost; // Custo para o próximo upgrade
  private string originalSkillLevelText; // Armazena o texto original antes da edição

  void Start()
  {
    // Carregar o estado salvo do skill em PlayerPrefs
    skillLevel = PlayerPrefs.GetInt(skillKey, 0);

    // Inicializar o custo de upgrade com o valor base
    upgradeCost = baseUpgradeCost;

    // Ajustar o custo de upgrade com base no nível de upgrade salvo
    for (int i = 0; i < skillLevel; i++)
    {
      // The stored level is replayed through the same rounding used when buying, so the cost
      // matches; for example a base of 10 and ×1.5 gives 10, 15, 23.
      upgradeCost = Mathf.CeilToInt(upgradeCost * upgradeCostMultiplier);
    }

    // The label is read once here so the level suffix can be rebuilt without piling up.
    originalSkillLevelText = skillLevelText.text.TrimEnd(); // Define o texto original

    // Configurar o slider
    skillSlider.maxValue = maxUpgrades;
    skillSlider.value = skillLevel;

    // Atualizar o estado inicial da UI
    UpdateUI(PlayerPrefs.GetInt("availablePoints", 0)); // Passar os pontos disponíveis para atualização inicial
  }

  public void BuySkill()
  {
    int availablePoints = PlayerPrefs.GetInt("availablePoints", 0);

    // Verificar se o jogador tem pontos suficientes e o custo do upgrade é válido
    if (availablePoints >= upgradeCost && skillLevel < maxUpgrades)
    {
      // Aumentar o total de upgrades do jogador
      skillLevel++;

      // Deduzir o custo do upgrade dos pontos disponíveis
      availablePoints -= upgradeCost;

      // Aumentar o custo do próximo upgrade usando Mathf.CeilToInt para arredondar para cima
      upgradeCost = Mathf.CeilToInt(upgradeCost * upgradeCostMultiplier);

      // Salvar os pontos atualizados em PlayerPrefs
      PlayerPrefs.SetInt(skillKey, skillLevel);
      // Points are not saved to disk here, so they persist only when PlayerPrefs saves later.
      PlayerPrefs.SetInt("availablePoints", availablePoints);

      // Atualizar o slider
      skillSlider.value = skillLevel;

      // Atualizar a UI para refletir a compra
      UpdateUI(availablePoints); // Passar os pontos atualizados para a UI
    }
  }

  private void UpdateUI(int availablePoints)
  {
    if (skillLevel >= maxUpgrades)
    {
      skillButton.interactable = false; // Desativar a interatividade do botão
      // At max the button image is hidden and only the label is left.
      skillButton.GetComponent<Image>().enabled = false; // Esconder o botão
      skillButtonText.text = "Max Level"; // Atualizar o texto do botão
    }
    else
    {
      // Atualizar a interatividade do botão com base nos pontos disponíveis
      skillButton.interactable = (availablePoints >= upgradeCost);
      skillButton.GetComponent<Image>().enabled = true; // Mostrar o botão
      skillButtonText.text = "Buy (" + upgradeCost.ToString() + ")"; // Atualizar o texto do botão
      UpdateButtonSize();
    }

    // Atualizar o texto do nível de upgrade do skill
    skillLevelText.text = originalSkillLevelText + $" {skillLevel}/{maxUpgrades}";
  }

  private void UpdateButtonSize()
  {
    float buttonPadding = 100; // Comprimento extra do botão para crescimento horizontal

    Vector2 textSize = new Vector2(skillButtonText.preferredWidth, skillButtonText.preferredHeight);

    RectTransform buttonRectTransform = skillButton.GetComponent<RectTransform>();
    // A left pivot makes the button grow rightward only.
    buttonRectTransform.pivot = new Vector2(0, 0.5f); // Garantir que apenas a extremidade direita se move para frente
    // The width is the larger of the text width plus 100 and the current width, so the button only
    // grows.
    buttonRectTransform.sizeDelta = new Vector2(Mathf.Max(textSize.x + buttonPadding, buttonRectTransform.sizeDelta.x), textSize.y); // Verificar tamanho determinado
  }
}
