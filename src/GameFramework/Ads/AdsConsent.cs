namespace GameFramework.Ads
{
    /// <summary>
    /// Request is 0, so an unset value means consent is still to be asked.
    /// </summary>
    public enum AdsConsent
    {
		/// <summary>
		/// Запрос на показ согласия пользователя
		/// </summary>
        Request,
		/// <summary>
		/// Согласие получено
		/// </summary>
        Consent,
		/// <summary>
		/// Таргетированная реклама отключена
		/// </summary>
        Ban
    }
}
