using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenneLor
{
    public class AppValidation : ContentPage
    {
        Button Validate, Postpone;
        Label validationText;

        public AppValidation(bool validateCommand = false)
        {
            Title = "Androide";

            Image image = new Image
            {
                Aspect = Aspect.AspectFit,
                Source = "icon.png",
                HeightRequest = 90,
                Margin = new Thickness(15)
            };

            if (!validateCommand)
            {
                validationText = new Label
                {
                    Margin = new Thickness(13),
                    HorizontalTextAlignment = TextAlignment.Center,
                    FontSize = 22
                };

                StackLayout buttonsLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                };

                Validate = new Button
                {
                    Text = "SI"
                };
                Validate.BackgroundColor = Color.Transparent;
                Validate.HorizontalOptions = LayoutOptions.StartAndExpand;

                Postpone = new Button
                {
                    Text = "NO",
                    HorizontalOptions = LayoutOptions.StartAndExpand
                };
                Postpone.BackgroundColor = Color.Transparent;

                buttonsLayout.Children.Add(Validate);
                buttonsLayout.Children.Add(Postpone);

                if ((DateTime.Now - DATABASE.GetLastSerVerCommunicatedOn()).TotalDays >= Constants.default_ValidateLapseAfterDays)
                {
                    Postpone.IsEnabled = false;
                }

                validationText.Text = "¿Quieres conectarte al servidor para recibir posibles notificaciones sobre noticias actualizaciones y ofertas de ésta aplicación?";
                validationText.Text += "\n";
                validationText.Text += $"Disfruta de los últimos avances de A N D R O I D";

                StackLayout stack = new StackLayout
                {
                    Children = {
                                image,
                                validationText,
                                buttonsLayout,
                                new Label
                                {
                                    HeightRequest = 300
                                }
                            }
                };

                var scrollView = new ScrollView { Content = stack };

                Content = scrollView;

                BackgroundColor = Color.MistyRose;

                /****************** EVENTS CALL process *******************/

                Validate.Clicked += async (sender, args) =>
                {
                    string outcome = await ValidatefromServer();
                };

                Postpone.Clicked += async (sender, args) =>
                {
                    await Navigation.PushAsync(new MasterDetailedCalc(), Constants.popModal);
                    Navigation.RemovePage(this);
                };
            }

            if (validateCommand)
            {
                var task = Task.Factory.StartNew(() => { return ValidatefromServer(Constants.activateLicenseManually); } );
            }
        }

        public async Task<string> ValidatefromServer(bool validateCommand = false)
        {
            try
            {
                var CommonTools = new CommonTools();

                if (!validateCommand)
                {
                    Validate.IsVisible = Constants.validationButtonVisible; Postpone.IsVisible = !Constants.validationButtonVisible;
                }

                if (!validateCommand)
                {
                    validationText.FontAttributes = FontAttributes.Bold;
                    validationText.FontSize = 26;
                    validationText.Text = "PROCESANDO...";

                    await Task.Delay(TimeSpan.FromSeconds(1));
                    validationText.Text += $"GUID: {App.GetProductID().ToUpper()}\n";
                    validationText.Text += $"APP VERSION: {CommonTools.GetAppVersion()}\n";
                    validationText.Text += $"ANDROIDE VERSION: {CommonTools.GetDeviceOSVersion()}\n";
                    validationText.Text += $"DEVICE MODEL: {CommonTools.GetDeviceModel()}\n";
                }

                if (!validateCommand)
                {
                    if (!CommonTools.IsConnectedasync().Result)
                    {
                        validationText.Text = "NO CONECTADO";
                        validationText.Text += Constants.noConnectionMessage_O;
                        validationText.Text += "\n";
                        validationText.Text += Constants.noConnectionMessage_N;
                        Validate.IsVisible = Constants.validationButtonVisible; Postpone.IsVisible = !Constants.validationButtonVisible;
                        int updateServerUnreachable = DATABASE.UpdateServerCommunicationFailed();

                        return "";
                    }
                    validationText.Text += "Conexión con Android OK";

                    /* WAITING for connection */
                    await Task.Delay(TimeSpan.FromMilliseconds(500));

                    validationText.Text = "✅ Conexión en curso... espera...";

                }

                int updateLAT_LOG = DATABASE.UpdateLocationAddress(); // Do it regardless of Validation

                ClientCommunication CConn = new ClientCommunication(Constants.notificationTitle, Constants.notificationMessage, "");

                List<string> Reply = new List<string>();
                Reply.Add(CommonTools.GetDeviceID());
                Reply.Add(null);
                Reply.Add(App.GetProductID());
                Reply.Add(CommonTools.GetAppBuild());
                Reply.Add(Constants.noConnectionMessage_O);
                Reply.Add(Constants.noConnectionMessage_O);
                Reply.Add(Constants.CommonValues_Folder_AND);
                Reply.Add(CommonTools.GetDeviceModel());
                Reply.Add(null);
                Reply.Add(DATABASE.GetSystemCountryName());
                Reply.Add(DATABASE.GetSystemRegionName());
                Reply.Add(DATABASE.GetSystemCityName());
                Reply.Add(DATABASE.GetSystemZipCode());

                Reply = await CConn.AppComAsync(Reply);

                if (Reply[Constants.CCMap_AppComStatus] == Constants.RqSuccess)
                {
                    if (!validateCommand) { 
                        validationText.Text = "LIC DEL DISPOSTIVO ACTIVADA CON ÉXITO";
                        this.BackgroundColor = Color.LightGreen;
                    }
                    int updateServerCommunicated = DATABASE.UpdateServerCommunicated();
                    //UPDATE LICENSE EXPIRY DATE -> WORKAROUND: Expires on 30th June 2020
                    if (!string.IsNullOrEmpty(Reply[Constants.CCMap_AppComNotificationExpiresOn]))
                    {
                        int updateLicenseExpiry = DATABASE.UpdateExpiryDate(Convert.ToDateTime(Reply[Constants.CCMap_AppComNotificationExpiresOn]));
                    }
                    else
                    {
                        int updateLicenseExpiry = DATABASE.UpdateExpiryDate(new DateTime(2020, 6, 30, 23, 59, 59));
                    }
                    //UPDATE INSTALLED VERSION NAME
                    int updateInstalledVersionName = DATABASE.UpdateInstalledVersion();
                    int updateServerVersionAvailable = DATABASE.UpdateLatestVersionName(Reply[Constants.CCMap_AppComAppVersion],
                                                                                                    Convert.ToBoolean(Convert.ToInt32(Reply[Constants.CCMap_AppComForceSysUpdNotification])));
                    int updateAdvStatus = DATABASE.UpdateAdv(Convert.ToBoolean(Convert.ToInt32(Reply[Constants.CCMap_AppComAdvEnabled])), Convert.ToBoolean(Convert.ToInt32(Reply[Constants.CCMap_AppComSupport])), 
                                                                                                    Convert.ToDateTime(Reply[Constants.CCMap_AppComSupportValidityEnd]));

                    if (!validateCommand) {
                        await Task.Delay(Constants.CommonValue_noConnectionWait); 
                        Navigation.PushAsync(new MasterDetailedCalc(), Constants.popModal);
                        Navigation.RemovePage(this);
                    }
                }
                else
                {
                    int updateServerUnreachable = DATABASE.UpdateServerCommunicationFailed();

                    if (!validateCommand) {
                                        validationText.Text =       Constants.sever_unreachable_001;
                                        if (Reply.Count > Constants.CCMap_AppComErrorMessage) {
                                            validationText.Text +=  "\n" + Reply[Constants.CCMap_AppComErrorMessage];
                                        }
                                        Validate.IsVisible = Constants.validationButtonVisible; Postpone.IsVisible = !Constants.validationButtonVisible;
                    }
                }
                return (Reply[Constants.CCMap_AppComStatus].ToString());
            }
            catch(Exception)
            {
                return Constants.sever_unreachable_002;
            }
        }
    }
}
