angular.module("umbraco").factory("bellenorService", ["$http", function ($http) {
    return {
        getSettings: function () {
            return $http.get(Umbraco.Sys.ServerVariables.bellenor.bellenorService + "GetSettings").then(function (response) {
                return response.data;
            });
        }
    };
}]);
