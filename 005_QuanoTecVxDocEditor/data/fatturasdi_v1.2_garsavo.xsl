<?xml version="1.0" encoding="utf-8"?>
<!-- The invoice page of fatturasdi_v1.2.xsl with one more column in the lines table: the
     AltriDatiGestionali of each line, which carry the GARSAVO data (type, text, number, date).
     A copy rather than an xsl:import, since .NET refuses external URIs by default. -->
<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
  <xsl:output method="html" encoding="utf-8" indent="yes"/>

  <xsl:template match="/">
    <html>
      <head>
        <title>Fattura elettronica</title>
        <style>table { border-collapse: collapse; } td, th { border: 1px solid #999; padding: 2px 6px; }</style>
      </head>
      <body>
        <xsl:apply-templates select="*[local-name()='FatturaElettronica']"/>
      </body>
    </html>
  </xsl:template>

  <xsl:template match="*[local-name()='FatturaElettronica']">
    <xsl:variable name="t" select="FatturaElettronicaHeader/DatiTrasmissione"/>
    <h1>Fattura elettronica <xsl:value-of select="@versione"/></h1>
    <p>Trasmittente <xsl:value-of select="$t/IdTrasmittente/IdPaese"/><xsl:value-of select="$t/IdTrasmittente/IdCodice"/>,
      progressivo <xsl:value-of select="$t/ProgressivoInvio"/>, formato <xsl:value-of select="$t/FormatoTrasmissione"/>,
      codice destinatario <xsl:value-of select="$t/CodiceDestinatario"/>
      <xsl:if test="$t/PECDestinatario">, PEC <xsl:value-of select="$t/PECDestinatario"/></xsl:if></p>
    <h2>Cedente / prestatore</h2>
    <xsl:apply-templates select="FatturaElettronicaHeader/CedentePrestatore" mode="party"/>
    <h2>Cessionario / committente</h2>
    <xsl:apply-templates select="FatturaElettronicaHeader/CessionarioCommittente" mode="party"/>
    <xsl:apply-templates select="FatturaElettronicaBody"/>
  </xsl:template>

  <xsl:template match="*" mode="party">
    <xsl:variable name="d" select="DatiAnagrafici"/>
    <p>
      <b><xsl:value-of select="$d/Anagrafica/Denominazione"/><xsl:value-of select="$d/Anagrafica/Nome"/>
        <xsl:text> </xsl:text><xsl:value-of select="$d/Anagrafica/Cognome"/></b><br/>
      <xsl:if test="$d/IdFiscaleIVA">Partita IVA <xsl:value-of select="$d/IdFiscaleIVA/IdPaese"/><xsl:value-of select="$d/IdFiscaleIVA/IdCodice"/><br/></xsl:if>
      <xsl:if test="$d/CodiceFiscale">Codice fiscale <xsl:value-of select="$d/CodiceFiscale"/><br/></xsl:if>
      <xsl:if test="$d/RegimeFiscale">Regime fiscale <xsl:value-of select="$d/RegimeFiscale"/><br/></xsl:if>
      <xsl:value-of select="Sede/Indirizzo"/><xsl:text> </xsl:text><xsl:value-of select="Sede/NumeroCivico"/>,
      <xsl:value-of select="Sede/CAP"/><xsl:text> </xsl:text><xsl:value-of select="Sede/Comune"/>
      <xsl:if test="Sede/Provincia"> (<xsl:value-of select="Sede/Provincia"/>)</xsl:if>
      <xsl:text> </xsl:text><xsl:value-of select="Sede/Nazione"/>
    </p>
  </xsl:template>

  <xsl:template match="FatturaElettronicaBody">
    <xsl:variable name="g" select="DatiGenerali/DatiGeneraliDocumento"/>
    <h2>Documento <xsl:value-of select="$g/TipoDocumento"/> numero <xsl:value-of select="$g/Numero"/> del <xsl:value-of select="$g/Data"/></h2>
    <p>Divisa <xsl:value-of select="$g/Divisa"/>, importo totale <xsl:value-of select="$g/ImportoTotaleDocumento"/></p>
    <xsl:for-each select="$g/Causale"><p><xsl:value-of select="."/></p></xsl:for-each>
    <table>
      <tr><th>N.</th><th>Descrizione</th><th>Quantità</th><th>U.M.</th><th>Prezzo</th><th>Sconti</th><th>IVA</th><th>Totale</th><xsl:call-template name="line-header"/></tr>
      <xsl:for-each select="DatiBeniServizi/DettaglioLinee">
        <tr>
          <td><xsl:value-of select="NumeroLinea"/></td>
          <td><xsl:value-of select="Descrizione"/></td>
          <td><xsl:value-of select="Quantita"/></td>
          <td><xsl:value-of select="UnitaMisura"/></td>
          <td><xsl:value-of select="PrezzoUnitario"/></td>
          <td><xsl:for-each select="ScontoMaggiorazione"><xsl:value-of select="Tipo"/><xsl:text> </xsl:text><xsl:value-of select="Percentuale"/><xsl:value-of select="Importo"/><xsl:text> </xsl:text></xsl:for-each></td>
          <td><xsl:value-of select="AliquotaIVA"/><xsl:text> </xsl:text><xsl:value-of select="Natura"/></td>
          <td><xsl:value-of select="PrezzoTotale"/></td>
          <xsl:call-template name="line-extra"/>
        </tr>
      </xsl:for-each>
    </table>
    <h3>Riepilogo IVA</h3>
    <table>
      <tr><th>Aliquota</th><th>Natura</th><th>Imponibile</th><th>Imposta</th><th>Esigibilità</th><th>Riferimento normativo</th></tr>
      <xsl:for-each select="DatiBeniServizi/DatiRiepilogo">
        <tr>
          <td><xsl:value-of select="AliquotaIVA"/></td>
          <td><xsl:value-of select="Natura"/></td>
          <td><xsl:value-of select="ImponibileImporto"/></td>
          <td><xsl:value-of select="Imposta"/></td>
          <td><xsl:value-of select="EsigibilitaIVA"/></td>
          <td><xsl:value-of select="RiferimentoNormativo"/></td>
        </tr>
      </xsl:for-each>
    </table>
    <xsl:for-each select="DatiPagamento">
      <h3>Pagamento <xsl:value-of select="CondizioniPagamento"/></h3>
      <xsl:for-each select="DettaglioPagamento">
        <p><xsl:value-of select="ModalitaPagamento"/>: <xsl:value-of select="ImportoPagamento"/> entro il <xsl:value-of select="DataScadenzaPagamento"/>
          <xsl:if test="IBAN">, IBAN <xsl:value-of select="IBAN"/></xsl:if></p>
      </xsl:for-each>
    </xsl:for-each>
  </xsl:template>

  <!-- Extra column of the lines table. -->
  <xsl:template name="line-header">
    <th>Altri dati gestionali</th>
  </xsl:template>
  <xsl:template name="line-extra">
    <td>
      <xsl:for-each select="AltriDatiGestionali">
        <xsl:value-of select="TipoDato"/>: <xsl:value-of select="RiferimentoTesto"/>
        <xsl:if test="RiferimentoNumero"><xsl:text> </xsl:text><xsl:value-of select="RiferimentoNumero"/></xsl:if>
        <xsl:if test="RiferimentoData"><xsl:text> </xsl:text><xsl:value-of select="RiferimentoData"/></xsl:if>
        <br/>
      </xsl:for-each>
    </td>
  </xsl:template>
</xsl:stylesheet>
