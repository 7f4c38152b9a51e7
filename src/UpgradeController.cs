using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// One upgrade row: buys levels of the skill stored under skillKey with the shared
/// "availablePoints".
/// </summary>
public class UpgradeController : MonoBehaviour
{
  public Slider skillSlider; // Refer√™ncia para o slider do skill
  public Button skillButton; // Refer√™ncia para o bot√£o compra
  public TextMeshProUGUI skillLevelText; // Refer√™ncia para o indicador do total de upgrades do skill
  public TextMeshProUGUI skillButtonText; // Refer√™ncia para o texto do bot√£o compra
  /// <summary>
  /// The slider's maximum and the purchase limit both come from this value.
  /// </summary>
  public int maxUpgrades = 5; // N√∫mero m√°ximo de upgrades
  public string skillKey; // Chave para identificar o skill em PlayerPrefs
  public int baseUpgradeCost;  // Custo inicial do upgrade
  public float upgradeCostMultiplier;  // Multiplicador para aumentar o custo de cada upgrade

  private int skillLevel; // Total de upgrades feitos
  private int upgradeCost; // Custo para o pr√≥ximo upgrade
  private string originalSkillLevelText; // Armazena o texto original antes da edi√ß√£o

  void Start()
  {
    // Carregar o estado salvo do skill em PlayerPrefs
    skillLevel = PlayerPrefs.GetInt(skillKey, 0);

    // Inicializar o custo de upgrade com o valor base
    upgradeCost = baseUpgradeCost;

    // Ajustar o custo de upgrade com base no n√≠vel de upgrade salvo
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
    UpdateUI(PlayerPrefs.GetInt("availablePoints", 0)); // Passar os pontos dispon√≠veis para atualiza√ß√£o inicial
  }

  public void BuySkill()
  {
    int availablePoints = PlayerPrefs.GetInt("availablePoints", 0);

    // Verificar se o jogador tem pontos suficientes e o custo do upgrade √© v√°lido
    if (availablePoints >= upgradeCost && skillLevel < maxUpgrades)
    {
      // Aumentar o total de upgrades do jogador
      skillLevel++;

      // Deduzir o custo do upgrade dos pontos dispon√≠veis
      availablePoints -= upgradeCost;

      // Aumentar o custo do pr√≥ximo upgrade usando Mathf.CeilToInt para arredondar para cima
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
      skillButton.interactable = false; // Desativar a interatividade do bot√£o
      // At max the button image is hidden and only the label is left.
      skillButton.GetComponent<Image>().enabled = false; // Esconder o bot√£o
      skillButtonText.text = "Max Level"; // Atualizar o texto do bot√£o
    }
    else
    {
      // Atualizar a interatividade do bot√£o com base nos pontos dispon√≠veis
      skillButton.interactable = (availablePoints >= upgradeCost);
      skillButton.GetComponent<Image>().enabled = true; // Mostrar o bot√£o
      skillButtonText.text = "Buy (" + upgradeCost.ToString() + ")"; // Atualizar o texto do bot√£o
      UpdateButtonSize();
    }

    // Atualizar o texto do n√≠vel de upgrade do skill
    skillLevelText.text = originalSkillLevelText + $" {skillLevel}/{maxUpgrades}";
  }

  private void UpdateButtonSize()
  {
    float buttonPadding = 100; // Comprimento extra do bot√£o para crescimento horizontal

    Vector2 textSize = new Vector2(skillButtonText.preferredWidth, skillButtonText.preferredHeight);

    RectTransform buttonRectTransform = skillButton.GetComponent<RectTransform>();
    // A left pivot makes the button grow rightward only.
    buttonRectTransform.pivot = new Vector2(0, 0.5f); // Garantir que apenas a extremidade direita se move para frente
    // The width is the larger of the text width plus 100 and the current width, so the button only
    // grows.
    buttonRectTransform.sizeDelta = new Vector2(Mathf.Max(textSize.x + buttonPadding, buttonRectTransform.sizeDelta.x), textSize.y); // Verificar tamanho determinado
  }
}
