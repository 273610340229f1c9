angular.module("umbraco").controller("Bellenor.DashboardController", ["$sce", "bellenorService", function ($sce, bellenorService) {
    var vm = this;
    bellenorService.getSettings().then(function (settings) {
        vm.address = $sce.trustAsResourceUrl(settings.source + settings.id);
    });
}]);
